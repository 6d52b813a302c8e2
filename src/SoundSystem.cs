/*
 * Plays scene music and UI clicks through two AudioSources. Start picks a BGM clip by scene name,
 * one fixed track on "select" and otherwise one of two at random. It applies the saved "BGMisStop"
 * switch and zeroes the volume so Update can fade the music in. The switch is persisted in
 * PlayerPrefs, gates both music and click playback, and also decides whether the global
 * AudioListener is paused.
 */
using UnityEngine;

public class SoundSystem : MonoBehaviour
{

    AudioClip aBGM, aClick, aMoney;

    AudioSource aSEAudioSource, aBGMAudioSource;

    [HideInInspector]
    private int isStop;

    // Use this for initialization
    void Start()
    {
        //AudioSourceの取得
        Transform SETransform = transform.FindChild("SESystem");

        aSEAudioSource = SETransform.GetComponent<AudioSource>();

        aBGMAudioSource = GetComponent<AudioSource>();

        //スイッチの取得
        isStop = PlayerPrefs.GetInt("BGMisStop");

        //Selectだったら、軍楽音
        if (Application.loadedLevelName == "select")
        {
            aBGM = Resources.Load("Sound/Military_LoneTrumpeteer_Loop") as AudioClip;
            PlayBGM();
        }
        else
        {
            //ランダムに音楽再生
            int nRandom = Random.Range(0, 2);

            // Random.Range with int arguments excludes the upper bound, so nRandom is only 0 or 1.
            if (nRandom == 0)
            {
                aBGM = Resources.Load("Sound/Military_DogFight_Loop") as AudioClip;
                PlayBGM();
            }
            else if (nRandom == 1)
            {
                aBGM = Resources.Load("Sound/Military_Preperation_Loop") as AudioClip;
                PlayBGM();
            }
        }
        aClick = Resources.Load("Sound/UI_Click_Smooth_mono") as AudioClip;

        // Zeroing the volume after Play makes the track start silent. Update then raises it by
        // 0.25 per second until it passes 0.2, which takes about 0.8 seconds.
        aBGMAudioSource.volume = 0;
    }

    // Update is called once per frame
    void Update()
    {
        //fade in なかったら
        if (aBGMAudioSource.volume < 0.2)
        {
            aBGMAudioSource.volume += Time.deltaTime / 4;
        }
    }

    //BGMを再生するやつ
    void PlayBGM()
    {
        aBGMAudioSource.clip = aBGM;

        //スイッチによる制御
        if (isStop == 0)
        {
			AudioListener.pause = false;
			aBGMAudioSource.Play();
        }
        else
        {
			// Pausing the AudioListener silences audio across the whole scene, not just this music
			// source.
			AudioListener.pause = true;
			aBGMAudioSource.Stop();
        }
    }


    public void PauseSound(bool bPlay)
    {
        if (bPlay == true)
        {
				AudioListener.pause = true;
			}
			else
			{
				AudioListener.pause = false;
			}
    }

    //Menuのpause外した時
    public void ExitMenu()
    {
        // Restores the listener pause from the saved switch after PauseSound, so stopped music
        // stays silent when the menu closes.
        if (isStop == 0)
        {
				AudioListener.pause = false;
			}
			else
			{
				AudioListener.pause = true;
			}
    }

    //スイッチ制御
    public void PlayControl(bool bPlay)
    {
        if (bPlay == true)
        {
            isStop = 0;
            PlayerPrefs.SetInt("BGMisStop", 0);
        }
        else
        {
            isStop = 1;
            PlayerPrefs.SetInt("BGMisStop", 1);
        }
        PlayBGM();
    }

    //click音再生
    public void ClickSound()
    {
        aSEAudioSource.clip = aClick;

        //スイッチが起動していると再生
        if (isStop == 0)
        {
            aSEAudioSource.Play();
        }
        else
        {
            aSEAudioSource.Stop();
        }
    }

}
