/*
 * Runs the stage select screen. Start caches UI objects under "Canvas/Panel" and "WorldCanvas",
 * shows the saved coin total, and activates each stage marker up to the unlocked stage along with
 * its earned stars. Tapping a stage opens the difficulty panel, titles it, keeps the stage in a
 * static field and locks harder levels based on the previous stage's stars. Choosing a difficulty
 * stores it statically and loads "main". The video flow computes a coin bonus, starts playback
 * through AdsSystem and banks the coins when its window closes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectSceneSystem : MonoBehaviour
{
    AdsSystem adsSys;

    Transform canvasPanelTrans;
    Transform worldCanvasTrans;//召喚に使うUIの取得に使用

    Transform[] transStage;
    Transform[] transStarBase;

    int[] nStarLevel;

    //最高到達StageNumber（０始まり）
    int maxStageNum = 11;

    //開くステージの番号
    public static int unLockStage;


    //途中から始める換算値以下
    public static int stageNumber;
    public static int difficultyNum;

    private GameObject objDifficulty;

    private Text titleText;

    private GameObject lock2;
    private GameObject lock3;

    private int gameCoin;

    Text gameCoinText;

    GameObject videoObj;

    GameObject videoWindow;

    Text videoRewardText;

    private int nVideoRewardCoin;

    GameObject playGuideObj;

    // Use this for initialization
	void Start ()
    {
        Application.targetFrameRate = 60;
        Transform[] transStage = new Transform[50];
        Transform[] transStarBase = new Transform[50];
        int[] nStarLevel = new int[50];
        adsSys = GetComponent<AdsSystem>();

        //ゲームオブジェクトの取得
        canvasPanelTrans = GameObject.Find("Canvas/Panel").transform;
        worldCanvasTrans = GameObject.Find("WorldCanvas").transform;

        // A missing key reads as 0, so on a first run only stage0 is considered.
        unLockStage = PlayerPrefs.GetInt("UnLockStage");

        objDifficulty = canvasPanelTrans.FindChild("SelectLevel").gameObject;

        //ステージとかのテキスト取得
        titleText = objDifficulty.transform.FindChild("Title/Text").GetComponent<Text>();

        lock2 = objDifficulty.transform.FindChild("MEDIUMLock").gameObject;
        lock3 = objDifficulty.transform.FindChild("HARDLock").gameObject;

        playGuideObj = canvasPanelTrans.FindChild("PlayGuide").gameObject;
        gameCoinText = canvasPanelTrans.FindChild("Menu/coin/text").GetComponent<Text>();
       


        //動画まわりの取得
        videoObj = canvasPanelTrans.transform.FindChild("Video").gameObject;
        videoWindow = canvasPanelTrans.transform.FindChild("VideoReward").gameObject;

        videoRewardText = videoWindow.transform.FindChild("back/coin/text").GetComponent<Text>();


        //取得してきたコインを格納
        gameCoin = PlayerPrefs.GetInt("GameCoins");
        gameCoinText.text = string.Empty + gameCoin;

        //取得したデータをtextに表示させる
        for (int n = 0; n < maxStageNum; n++)
        {
            Debug.Log("unLockStage" + unLockStage);
            //開いてないステージはロック
            if (n > unLockStage)
            {
                // This return ends Start entirely, as does the missing-child return below. For
                // example, unLockStage 2 shows stages 0 to 2 and stops at n = 3.
                return;
            }

            //取得元
            transStage[n] = worldCanvasTrans.FindChild("stage" + n);

            //もし見つからなかったらスルー
            if (transStage[n] == null)
            {
                return;
            }

            //アクティブ化
            transStage[n].gameObject.SetActive(true);

            transStarBase[n] = transStage[n].FindChild("starBase");

            //星の数を取得
            nStarLevel[n] = PlayerPrefs.GetInt("StarLevel" + n);


            //星の表示のやつ
            StarDisplay(transStarBase[n], nStarLevel[n]);
        }

	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    //星の表示
    void StarDisplay(Transform starBase, int level)
    {
        // Stars are cumulative: level 2 turns on star1 and star2, level 0 or less shows none, and
        // anything above 3 shows all three. Stars are only switched on here, never hidden.
        if (level >= 1)
        {
            //ターゲットを検索
            GameObject star = starBase.FindChild("star1").gameObject;
            star.SetActive(true);
        }

        if (level >= 2)
        {
            //ターゲットを検索
            GameObject star = starBase.FindChild("star2").gameObject;
            star.SetActive(true);
        }

        if (level >= 3)
        {
            //ターゲットを検索
            GameObject star = starBase.FindChild("star3").gameObject;
            star.SetActive(true);
        }
    }


    /// <summary>
    /// Saves under "StarLevel" plus the stage number, the same key that Start, PushSelectScene and
    /// SendStarCount read back.
    /// </summary>
    public void StarLevelSet(int stageNum, int clearLevel )
    {
        
        PlayerPrefs.SetInt("StarLevel" + stageNum, clearLevel);
    }

    //SelectSceneのプッシュ動作（stageで多めの動作）
    public void PushSelectScene(int stageNum)
    {

        objDifficulty.SetActive(true);

        //クエスト数にする
        int number = stageNum / 10 + 1;
        // Each ten stages form one quest number; for example, stageNum 12 gives number 2 and the
        // title "2 - 3", from 12 % 10 + 1.
        titleText.text = string.Empty + number + " - " + (stageNum % 10 + (number-1));


        stageNumber = stageNum;

        //星の数を取得
        int starNum = PlayerPrefs.GetInt("StarLevel" + (stageNum - 1) );

        // Zero stars on the previous stage locks MEDIUM and HARD, one star unlocks MEDIUM, and two
        // or more unlock both; a negative value leaves the locks as they were.
        if(starNum == 0)
        {
            lock2.SetActive(true);
            lock3.SetActive(true);
        }
        if (starNum == 1)
        {
            lock2.SetActive(false);
            lock3.SetActive(true);
        }
        else if(starNum >= 2)
        {
            lock2.SetActive(false);
            lock3.SetActive(false);
        }



    }

    //選択モードから戦闘モードの遷移のやつ
    public void PushSelectDifficulty( int difNum)
    {


        difficultyNum = difNum;

        // Frees unreferenced assets before the battle scene loads; the static stageNumber and
        // difficultyNum outlive the scene change.
        Resources.UnloadUnusedAssets();
        SceneManager.LoadScene("main");
    }

    //SelectSceneのプッシュ動作（難易度選択画面から戻るボタンで）
    public void PushReturn()
    {
        objDifficulty.SetActive(false);
    }

    //星の数を送る処理
    int  SendStarCount()
    {
        //数値の格納
        int count = 0;


        // Covers the same stage range, 0 to 10, as Start; missing keys add 0.
        for (int n = 0; n < maxStageNum ; n++)
        {
          

            //呼び出して、星のレベルの取得
            int resultCount = PlayerPrefs.GetInt("StarLevel" + n);
            //加算
            count += resultCount;
       }

        return count;
    }


    //レベルの数を送る処理
    int SendLevelCount()
    {
        //数値の格納
        int count = 0;

        // Sums saved levels for turret indices 0 to 14.
        for (int n = 0; n < 15; n++)
        {

            //呼び出して、星のレベルの取得
            int resultCount = PlayerPrefs.GetInt("TurretLevel" + n);
            //加算
            count += resultCount;
        }

        Debug.Log("level" + count);
        return count;
    }

    //動画再生を視聴した時のやつ
    public void PushVideoButtonSelectScene()
    {
        //ゲーム報酬の算出
        int nStarCount = SendStarCount();
        int nLvCount = SendLevelCount();
        // For example, 5 stars and 3 turret levels give 100 + 250 + 180 = 530 coins.
        nVideoRewardCoin = 100 + (nStarCount * 50) + (nLvCount * 60);
        videoRewardText.text = "+ " + nVideoRewardCoin;

        // The reward window appears before playback starts, and the coins are added only in
        // CloseVideoReward.
        videoObj.SetActive(false);
        videoWindow.SetActive(true);
        adsSys.VideoPlay();

    }

    //獲得処理
    public void CloseVideoReward()
    {
        videoWindow.SetActive(false);

        // Adds the most recently computed reward to the total loaded in Start, then saves the
        // result.
        gameCoin += nVideoRewardCoin;
        gameCoinText.text = string.Empty + gameCoin;

        PlayerPrefs.SetInt("GameCoins", gameCoin);
    }

    //ゲーム説明を表示
    public void PushPlayGuide()
    {
        playGuideObj.SetActive(true);
    }

    //終了ボタンで
    public void ClosePlayGuide()
    {
        playGuideObj.SetActive(false);
    }



}
