/*
 * Drives a settings menu. Start finds the ON/OFF indicator pairs for BGM and SE under the child
 * "back", reads the saved settings from PlayerPrefs and hides the indicator that does not match.
 * The Push methods are button handlers: two flip a setting, swap the visible indicator and write
 * the new value straight back to PlayerPrefs; one toggles the menu object itself and one quits the
 * application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuSystem : MonoBehaviour {

    //ミュート用ゲームオブジェクト
    GameObject gBGM_ON, gBGM_OFF, gSE_ON, gSE_OFF;

    //どっちの状態か
    int nBGM, nSE;

    //メニューうい
    bool isMenu;

    // Use this for initialization
    void Start () {

        Transform Back = transform.Find("back");

        //ミュート用ゲームオブジェクトの格納
        gBGM_ON = Back.FindChild("BGM/ON").gameObject;
        gBGM_OFF = Back.FindChild("BGM/OFF").gameObject;
        gSE_ON = Back.FindChild("SE/ON").gameObject;
        gSE_OFF = Back.FindChild("SE/OFF").gameObject;

        // A missing key reads as 0, so on a first run both settings show as OFF; any nonzero
        // stored value shows as ON.
        nBGM = PlayerPrefs.GetInt("BGM_Setting");
        nSE = PlayerPrefs.GetInt("SE_Setting");

        //オブジェクトの初期化
        if (nBGM == 0)
        {
            gBGM_ON.SetActive(false);
        }
        else
        {
            gBGM_OFF.SetActive(false);

        }
        if(nSE == 0)
        {
            gSE_ON.SetActive(false);

        }
        else
        {
            gSE_OFF.SetActive(false);

        }


    }
	
	// Update is called once per frame
	void Update () {

	}

    //BGMのあれ
    public void PushBGM()
    {
        // Each toggle writes back only 0 or 1, whatever value was loaded, so a stored nonzero
        // value becomes 0 on the first press.
        if (nBGM == 0)
        {
            gBGM_ON.SetActive(true);
            gBGM_OFF.SetActive(false);
            nBGM = 1;
            PlayerPrefs.SetInt("BGM_Setting", nBGM);
        }
        else
        {
            gBGM_ON.SetActive(false);
            gBGM_OFF.SetActive(true);
            nBGM = 0;
            PlayerPrefs.SetInt("BGM_Setting", nBGM);
        }
    }

    //SEのあれ
    public void PushSE()
    {
        if (nSE == 0)
        {
            gSE_ON.SetActive(true);
            gSE_OFF.SetActive(false);
            nSE = 1;
            PlayerPrefs.SetInt("SE_Setting", nSE);
        }
        else
        {
            gSE_ON.SetActive(false);
            gSE_OFF.SetActive(true);
            nSE = 0;
            PlayerPrefs.SetInt("SE_Setting", nSE);
        }
    }

    //メニューボタン押すと、メニュー表示するやつ
    public void PushMenu()
    {
        // isMenu starts false and is not read from the object's actual active state, so the first
        // call activates the object.
        if(isMenu == true)
        {
            isMenu = false;
            gameObject.SetActive(false);

        }

        else
        {
            isMenu = true;
            gameObject.SetActive(true);
        }
    }

    public void PushQuitGame()
    {
        Application.Quit();
    }
}
