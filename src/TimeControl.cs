/*
 * Drives game speed and pause from UI buttons through Time.timeScale. The speed button cycles a
 * stored multiplier and shows it as "x N", and the pause button switches between zero and that
 * stored multiplier.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeControl : MonoBehaviour
{

    Transform panelTrans;
    Transform timeSpeedTrans;
    Text timeSpeedText;
    float setTime;

    bool isPlay = true;

    // Use this for initialization
    void Start()
    {

        Transform canvasTrans = GameObject.Find("Canvas").transform;

        panelTrans = canvasTrans.FindChild("Panel");


        setTime = 1.0f;
        timeSpeedTrans = panelTrans.FindChild("TimeSpeed");
        timeSpeedText = timeSpeedTrans.FindChild("Text").GetComponent<Text>();


    }

    // Update is called once per frame
    void Update()
    {

    }
    public void GameTimeScale()
    {
        // Cycles 1 to 2 to 4 and back to 1; a value of 8 also returns to 1, and any other value is
        // left as it is.
        if (setTime == 1.0f)
        {
            setTime = 2.0f;
        }
        else if (setTime == 2.0f)
        {
            setTime = 4.0f;
        }
        else if (setTime == 4.0f)
        {
            setTime = 1.0f;
        }
        else if (setTime == 8.0f)
        {
            setTime = 1.0f;
        }

        // Pressing this while paused also resumes play, so the next pause press pauses again.
        isPlay = true;
        Time.timeScale = setTime;
        timeSpeedText.text = "x " + setTime;
    }

    /// <summary>
    /// Resuming restores setTime rather than 1, so a game paused at x 4 resumes at x 4.
    /// </summary>
    public void PauseButton()
    {
        if (isPlay)
        {
            isPlay = false;
            Time.timeScale = 0;
        }
        else
        {
            isPlay = true;
            Debug.Log("GameTimeScale" + setTime);
            Time.timeScale = setTime;
        }
    }
}
