/*
 * Runs one battle stage. Awake adds the stage's scene on top of this one. Start then reads the
 * stage and difficulty from SelectSceneSystem's static fields, sets waves, hearts and rewards,
 * finds its UI by hierarchy path, and loads saved turret levels and unlock flags from PlayerPrefs.
 * The public methods change hearts, coins, waves, unlocks and turret levels, and they save coins,
 * levels, unlock flags, star levels and the highest unlocked stage to PlayerPrefs as these change.
 * Update drives two countdowns: the rewarded-video cooldown and the fade of a short information
 * message. A result is settled once: DisplayWin or DisplayFailed sets isResult, DisplayResult
 * pauses time and shows the reward, and EndGame pays the reward and returns to the select scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameSystem : MonoBehaviour
{
    /// <summary>
    /// Handle that Awake looks up by "game" plus the stage number; Start only reads its isLoaded
    /// flag for a log line.
    /// </summary>
    private Scene scene1;

    // ゲーム中のライフ
    [HideInInspector]
    public int
        gameHeart;

    //フルHP判定
    int
        fullHeart;

    // ゲーム中の金
    [HideInInspector]
    public int
        gameCoins;

    //開放条件
    [HideInInspector]
    public int
        twLev2, trLev1, trLev2, trLev4, trLev5, trLev6, trLev8, trLev9, trLev10, trLev12;

    /// <summary>
    /// The Canvas child "Panel". Every UI lookup in Start is a path under it, except the info
    /// collider, which sits under the main camera.
    /// </summary>
    Transform
        panelTrans;

    //タレットオブジェクト
    GameObject
        tw2, tr1, tr2, tr4, tr5, tr6, tr8, tr9, tr10, tr12;

    //ロックオブジェクト
    GameObject
        trLock1, trLock2, trLock4, trLock5, trLock6, trLock8, trLock9, trLock10, trLock12;

    //LevelText
    Text
        twtx2, trtx1, trtx2, trtx4, trtx5, trtx6, trtx8, trtx9, trtx10, trtx12;

    /// <summary>
    /// Level label objects. They are switched off while a turret is locked and on once it is
    /// unlocked; the Text components declared above are what UIUpdate writes.
    /// </summary>
    GameObject
        twtxObj2, trtxObj1, trtxObj2, trtxObj4, trtxObj5, trtxObj6, trtxObj8, trtxObj9, trtxObj10, trtxObj12;

    //ゲーム画面
    Text
        heartText, coinsText;
    /// <summary>
    /// Shows "current / max" waves and is written by Start and DisplayWave.
    /// </summary>
    Text
        waveText;
    /// <summary>
    /// objTextField is the turret info panel shown by DisplayInfo. resultObj is the result root,
    /// and resultFailed is one of its two alternate views.
    /// </summary>
    GameObject
        objTextField, resultObj, resultFailed;

    /// <summary>
    /// Reward amount on the win view, set by DisplayResult.
    /// </summary>
    Text
        resultCoinText;

    /// <summary>
    /// Unlock price on the info panel's unlock button, filled in for each turret by DisplayInfo.
    /// </summary>
    Text
        unLockCostText;

    //ゲームのステージ難易度で変わる
    int
        nUnLockCost1 = 30000, nUnLockCost2 = 3000, nUnLockCost4 = 70000, nUnLockCost5 = 1000, nUnLockCost6, nUnLockCost8 = 15000, nUnLockCost9 = 7000, nUnLockCost10 = 300000, nUnLockCost12 = 150000;

    /// <summary>
    /// Base summon price for each turret; DisplayInfo multiplies it by the turret's level. The
    /// unlock prices above use the same numbering, and nUnLockCost6 has no initializer, so it is 0.
    /// </summary>
    int
        nSummonCost1 = 60, nSummonCost2 = 70, nSummonCost4 = 60, nSummonCost5 = 60, nSummonCost6 = 40, nSummonCost8 = 80, nSummonCost9 = 70, nSummonCost10 = 250, nSummonCost12 = 200;

    /// <summary>
    /// Found on this same GameObject in Start, as are timeCntrl and sntncSys.
    /// </summary>
    AdsSystem
        adsSys;
    TimeControl
        timeCntrl;

    /// <summary>
    /// nWaveNum is the current wave and starts at 1. nWaveMaxNum comes from SetStageLevel and stays
    /// 0 for a stage number that has no case there.
    /// </summary>
    [HideInInspector]
    public int
        nWaveNum,
        nWaveMaxNum;

    /// <summary>
    /// Per-stage values filled by SetStageLevel. Start multiplies the two rewards by difficulty and
    /// picks one of the three HP values as the starting hearts.
    /// </summary>
    int
        nVideoRewardCoin,
        nWinRewardCoin,
        nEasyHP,
        nMediumHP,
        nHardHP;

    int
        nEnemyNum;

    /// <summary>
    /// Set by whichever of DisplayWin or DisplayFailed runs first. Both return early once it is
    /// true, and EndGame pays nWinRewardCoin only when it is set.
    /// </summary>
    [HideInInspector]
    public bool
        isResult;

    /// <summary>
    /// Seconds left before the video button works again. VideoTimeCount counts it down and clamps
    /// it at 0.
    /// </summary>
    float
        waitVideoTime;

    /// <summary>
    /// True from PushVideoButton until waitVideoTime reaches 0; while it is set, another video is
    /// refused.
    /// </summary>
    bool
        isWaiting;

    /// <summary>
    /// Win view under the result panel. Its own Text component, resultWinReasonText, gets lines
    /// appended by HeartBonus.
    /// </summary>
    GameObject
        resultWin;

    Text
        resultWinReasonText;

    /// <summary>
    /// Popup showing the video reward amount; PushVideoButton opens it and CloseVideoReward closes
    /// it.
    /// </summary>
    GameObject
        objVideoReward;

    Text
        videoRewardText;

    /// <summary>
    /// Countdown label for the video cooldown, in mm:ss form.
    /// </summary>
    Text
        videoText;

    // ターレットの内容
    Text
        turretNameText,
        turretInfoText;
    /// <summary>
    /// objFidButton is the unlock button with its price, and objSummonText is the summon price.
    /// DisplayInfo shows exactly one of them, depending on the turret's unlock flag.
    /// </summary>
    GameObject
        objFidButton,
        objSummonText;

    Text
        summonCostText;

    /// <summary>
    /// Supplies turret name and description text by display number.
    /// </summary>
    SentenceSystem
        sntncSys;
    /// <summary>
    /// Display number stored by UnlockButton, so PushInfoUnlock knows which turret to buy.
    /// </summary>
    int
        unLockNumber;

    /// <summary>
    /// Child of the main camera; DisplayInfo switches it on with the info panel and HideInfo
    /// switches it off.
    /// </summary>
    GameObject
        infCollision;
    //情報関連
    GameObject
        infomrmationObj;
    /// <summary>
    /// The image and text below fade together, with the same alpha in each frame.
    /// </summary>
    Image
        infomrmationImage;
    Text
        infomrmationText;
    /// <summary>
    /// Seconds left for the information message; the displayed alpha is this value times 3.
    /// </summary>
    float
        fTimeInfomrmation;
    /// <summary>
    /// True while the message is counting down; HideInformationUpdate does nothing while it is
    /// false.
    /// </summary>
    bool
        isDisplayInfo;
    /// <summary>
    /// Last non-zero display number passed to DisplayInfo, reused when DisplayInfo is called with
    /// 0.
    /// </summary>
    int
        nowDisplayNum;

    /// <summary>
    /// Loads the stage scene additively, so this object and its UI stay loaded beside it. Stages 2,
    /// 4 and 11 all load the scene named "game11". Every other stage loads "game" plus its own
    /// number; for example, stage 7 loads "game7".
    /// </summary>
    private void Awake()
    {
        int num = SelectSceneSystem.stageNumber;
        if (num == 2 || num == 4 || num == 11)
        {
            SceneManager.LoadScene("game" + 11, LoadSceneMode.Additive);
        }
        else
        {
            SceneManager.LoadScene("game" + SelectSceneSystem.stageNumber, LoadSceneMode.Additive);
        }

        scene1 = SceneManager.GetSceneByName("game" + SelectSceneSystem.stageNumber);
    }

    // Use this for initialization
    void Start()
    {
        // Start depends on a fixed order. SetStageLevel must fill the per-stage values before the
        // difficulty branch scales them, the turret objects must be found before UIUpdate and
        // UnLockInit touch them, and the heart and coin labels must be found before their first
        // text is written.
        if (scene1.isLoaded)
        {
            Debug.Log("scene1.isLoaded" + scene1.isLoaded);
        }
        SetStageLevel();
        // Reset to normal speed because DisplayResult sets the time scale to 0.
        Time.timeScale = 1.0f;

        Transform canvasTrans = GameObject.Find("Canvas").transform;
        // Paths below use "/" separators and must match the scene hierarchy. A name that is not
        // found gives null, and the following .gameObject or GetComponent access then throws.
        panelTrans = canvasTrans.FindChild("Panel");

        // スクロールビューのマスクに格納した
        Transform scrrollTrans = panelTrans.FindChild("ScrollView");
        Transform maskTrans = scrrollTrans.FindChild("Mask");
        Transform contentTrans = maskTrans.FindChild("Content");

        // リザルト
        resultObj = panelTrans.FindChild("Result").gameObject;
        resultWin = resultObj.transform.FindChild("bg/win").gameObject;

        resultFailed = resultObj.transform.FindChild("bg/failed").gameObject;
        resultCoinText = resultObj.transform.FindChild("bg/win/coin/text").GetComponent<Text>();
        // This Text sits on the win object itself, not on its coin child; HeartBonus appends to
        // it.
        resultWinReasonText = resultObj.transform.FindChild("bg/win").GetComponent<Text>();

        // ビデオ報酬
        objVideoReward = panelTrans.transform.FindChild("VideoReward").gameObject;
        videoRewardText = objVideoReward.transform.FindChild("back/coin/text").GetComponent<Text>();
        videoText = panelTrans.FindChild("Video/Text").GetComponent<Text>();
        videoText.text = "00:00";

        // adsシステム
        adsSys = this.GetComponent<AdsSystem>();

        // 時間制御
        timeCntrl = this.GetComponent<TimeControl>();

        // ターレットテキスト読み込むよう
        sntncSys = this.GetComponent<SentenceSystem>();

        //タレット格納
        tw2 = contentTrans.FindChild("Tower2").gameObject;
        tr1 = contentTrans.FindChild("Turret1").gameObject;
        tr2 = contentTrans.FindChild("Turret2").gameObject;
        tr4 = contentTrans.FindChild("Turret4").gameObject;
        tr5 = contentTrans.FindChild("Turret5").gameObject;
        tr6 = contentTrans.FindChild("Turret6").gameObject;
        tr8 = contentTrans.FindChild("Turret8").gameObject;
        tr9 = contentTrans.FindChild("Turret9").gameObject;
        tr10 = contentTrans.FindChild("Turret10").gameObject;
        tr12 = contentTrans.FindChild("Turret12").gameObject;

        //ロック格納
        trLock1 = tr1.transform.FindChild("lock").gameObject;
        trLock2 = tr2.transform.FindChild("lock").gameObject;
        trLock4 = tr4.transform.FindChild("lock").gameObject;
        trLock5 = tr5.transform.FindChild("lock").gameObject;
        trLock6 = tr6.transform.FindChild("lock").gameObject;
        trLock8 = tr8.transform.FindChild("lock").gameObject;
        trLock9 = tr9.transform.FindChild("lock").gameObject;
        trLock10 = tr10.transform.FindChild("lock").gameObject;
        trLock12 = tr12.transform.FindChild("lock").gameObject;
        //レベル格納
        twtxObj2 = tw2.transform.FindChild("Image/Text").gameObject;
        // Each turret tile has a "lock" cover child and an "Image/Text" level label. Tower2 has
        // only the label, so nothing here ever locks it.
        trtxObj1 = tr1.transform.FindChild("Image/Text").gameObject;
        trtxObj2 = tr2.transform.FindChild("Image/Text").gameObject;
        trtxObj4 = tr4.transform.FindChild("Image/Text").gameObject;
        trtxObj5 = tr5.transform.FindChild("Image/Text").gameObject;
        trtxObj6 = tr6.transform.FindChild("Image/Text").gameObject;
        trtxObj8 = tr8.transform.FindChild("Image/Text").gameObject;
        trtxObj9 = tr9.transform.FindChild("Image/Text").gameObject;
        trtxObj10 = tr10.transform.FindChild("Image/Text").gameObject;
        trtxObj12 = tr12.transform.FindChild("Image/Text").gameObject;

        //レベル格納
        twtx2 = twtxObj2.GetComponent<Text>();
        trtx1 = trtxObj1.GetComponent<Text>();
        trtx2 = trtxObj2.GetComponent<Text>();
        trtx4 = trtxObj4.GetComponent<Text>();
        trtx5 = trtxObj5.GetComponent<Text>();
        trtx6 = trtxObj6.GetComponent<Text>();
        trtx8 = trtxObj8.GetComponent<Text>();
        trtx9 = trtxObj9.GetComponent<Text>();
        trtx10 = trtxObj10.GetComponent<Text>();
        trtx12 = trtxObj12.GetComponent<Text>();
        //プレイヤープリフスに格納してあるレベルをゲットしレベルの数字を変数に格納して
        twLev2 = PlayerPrefs.GetInt("TowerLevel2");
        // PlayerPrefs.GetInt returns 0 for a key that was never saved, so 0 is read as a first run
        // and the level starts at 1. The same rule applies to every turret below, and the 1 is not
        // written back until LevelUpSave saves a higher level.
        if (twLev2 == 0)
        {
            twLev2 = 1;
        }
        trLev1 = PlayerPrefs.GetInt("TurretLevel1");
        if (trLev1 == 0)
        {
            trLev1 = 1;
        }
        trLev2 = PlayerPrefs.GetInt("TurretLevel2");
        if (trLev2 == 0)
        {
            trLev2 = 1;
        }
        trLev4 = PlayerPrefs.GetInt("TurretLevel4");
        if (trLev4 == 0)
        {
            trLev4 = 1;
        }
        trLev5 = PlayerPrefs.GetInt("TurretLevel5");
        if (trLev5 == 0)
        {
            trLev5 = 1;
        }
        trLev6 = PlayerPrefs.GetInt("TurretLevel6");
        if (trLev6 == 0)
        {
            trLev6 = 1;
        }
        trLev8 = PlayerPrefs.GetInt("TurretLevel8");
        if (trLev8 == 0)
        {
            trLev8 = 1;
        }
        trLev9 = PlayerPrefs.GetInt("TurretLevel9");
        if (trLev9 == 0)
        {
            trLev9 = 1;
        }
        trLev10 = PlayerPrefs.GetInt("TurretLevel10");
        if (trLev10 == 0)
        {
            trLev10 = 1;
        }
        trLev12 = PlayerPrefs.GetInt("TurretLevel12");
        if (trLev12 == 0)
        {
            trLev12 = 1;
        }



        // 情報テキストフィールド格納
        UIUpdate();
        // UnLockInit runs after UIUpdate, so level text is filled in even for the labels it then
        // hides.
        UnLockInit();
        objTextField = panelTrans.FindChild("TextField").gameObject;
        turretNameText = objTextField.transform.FindChild("name").GetComponent<Text>();
        turretInfoText = objTextField.transform.FindChild("detail").GetComponent<Text>();
        objFidButton = objTextField.transform.FindChild("button").gameObject;
        unLockCostText = objFidButton.transform.FindChild("cost/text").GetComponent<Text>();
        objSummonText = objTextField.transform.FindChild("summonText").gameObject;
        summonCostText = objSummonText.transform.FindChild("cost/text").GetComponent<Text>();

        GameObject cameraObj = GameObject.Find("Main Camera");
        infCollision = cameraObj.transform.FindChild("infoCollider").gameObject;

        //インフォメーションの取得
        infomrmationObj = panelTrans.FindChild("Information").gameObject;
        infomrmationImage = infomrmationObj.GetComponent<Image>();
        infomrmationText = infomrmationObj.transform.FindChild("text").GetComponent<Text>();

        // ゲーム内情報UI格納
        Transform menuTrans = panelTrans.FindChild("Menu");
        heartText = menuTrans.FindChild("heart/Text").GetComponent<Text>();
        coinsText = menuTrans.FindChild("coin/Text").GetComponent<Text>();
        waveText = menuTrans.FindChild("WaveText").GetComponent<Text>();


        //ゲームの初期値設定
        gameCoins = PlayerPrefs.GetInt("GameCoins");
        // Hearts default to 100 and keep that value only when difficultyNum is none of 1, 2 or 3.
        gameHeart = 100;

        //難易度ごとに報酬を変更
        if (SelectSceneSystem.difficultyNum == 1)
        {
            gameHeart = nEasyHP;
        }
        else if (SelectSceneSystem.difficultyNum == 2)
        {
            // For example, stage 3 on difficulty 2 gives a video reward of 200×4 = 800, a win
            // reward of 180×3 = 540 and 5 hearts. On difficulty 3 the same stage gives 1600, 1080
            // and 3. Easy keeps the base rewards.
            nVideoRewardCoin = nVideoRewardCoin * 4;
            nWinRewardCoin = nWinRewardCoin * 3;
            gameHeart = nMediumHP;
        }
        else if (SelectSceneSystem.difficultyNum == 3)
        {
            nVideoRewardCoin = nVideoRewardCoin * 8;
            nWinRewardCoin = nWinRewardCoin * 6;
            gameHeart = nHardHP;
        }

        //フルHPを保存
        fullHeart = gameHeart;


        // With the starting hearts stored in fullHeart for HeartBonus's equality check, the labels
        // show the opening values and the wave counter starts at 1.
        heartText.text = "" + gameHeart;
        coinsText.text = "" + gameCoins;
        nWaveNum = 1;
        waveText.text = nWaveNum + " / " + nWaveMaxNum;

        Debug.Log("stage difficulty " + SelectSceneSystem.difficultyNum);
    }

    // Update is called once per frame
    void Update()
    {
        // ビデオタイマー
        VideoTimeCount();

        // 情報表示
        HideInformationUpdate();
    }

    void VideoTimeCount()
    {
        // Counts the cooldown down each frame and redraws it. Once the timer is at or below 0, it
        // clamps to 0, clears isWaiting so the button works again, and leaves the label as last
        // drawn.
        waitVideoTime -= Time.deltaTime;
        if (waitVideoTime <= 0)
        {
            waitVideoTime = 0;
            isWaiting = false;
            return;
        }

        // For example, 75.4 s floors to 75, which gives minutes 75/60 = 1 and seconds 15, shown as
        // "01:15". A time of 65.2 s gives 5 seconds, which takes the extra zero: "01:05". The
        // leading "0" is fixed text, and the 90 s cooldown keeps the minutes at 0 or 1.
        int iSecond = Mathf.FloorToInt(waitVideoTime);
        int sin = iSecond % 60;
        if (sin < 10)
        {
            videoText.text = "0" + iSecond / 60 + ":0" + sin;
        }
        else
        {
            videoText.text = "0" + iSecond / 60 + ":" + sin;
        }
    }
    //////////////////
    //                                                  ターレット解放管理                                           //
    /////////////////

    void UnLockInit()
    {
        // Marks turret 6 as unlocked on every start, then walks flags 0 to 12 and shows or hides
        // each turret's lock and level label. Flags 3, 7 and 11 share the objects of 4, 8 and 12,
        // but the loop runs upward, so the later flag decides. For example, a missing flag 3 locks
        // turret 4, then a set flag 4 unlocks it again. Index 0 has no lock case.
        PlayerPrefs.SetInt("UnLockTurret6", 1);
        for (int i = 0; i <= 12; i++)
        {
            if (PlayerPrefs.GetInt("UnLockTurret" + i) == 1)
            {
                UnLock(i);
            }
            else
            {
                switch (i)
                {
                    case 1:
                        trLock1.SetActive(true);
                        trtxObj1.SetActive(false);
                        break;
                    case 2:
                        trLock2.SetActive(true);
                        trtxObj2.SetActive(false);
                        break;
                    case 3:
                    case 4:
                        trLock4.SetActive(true);
                        trtxObj4.SetActive(false);
                        break;
                    case 5:
                        trLock5.SetActive(true);
                        trtxObj5.SetActive(false);
                        break;
                    case 6:
                        trLock6.SetActive(true);
                        trtxObj6.SetActive(false);
                        break;
                    case 7:
                    case 8:
                        trLock8.SetActive(true);
                        trtxObj8.SetActive(false);
                        break;
                    case 9:
                        trLock9.SetActive(true);
                        trtxObj9.SetActive(false);
                        break;
                    case 10:
                        trLock10.SetActive(true);
                        trtxObj10.SetActive(false);
                        break;
                    case 11:
                    case 12:
                        trLock12.SetActive(true);
                        trtxObj12.SetActive(false);
                        break;
                }
            }
        }
    }

    //解放処理
    void UnLock(int nLock)
    {
        // Hides the lock, shows the level label and saves the flag as 1. Numbers 3 and 11 act on
        // turrets 4 and 12. Number 7, and any number without a case, changes nothing on screen but
        // still writes its own flag.
        switch (nLock)
        {

            case 1:
                trLock1.SetActive(false);
                trtxObj1.SetActive(true);
                break;
            case 2:
                trLock2.SetActive(false);
                trtxObj2.SetActive(true);
                break;
            case 3:
            case 4:
                trLock4.SetActive(false);
                trtxObj4.SetActive(true);
                break;
            case 5:
                trLock5.SetActive(false);
                trtxObj5.SetActive(true);
                break;
            case 6:
                trLock6.SetActive(false);
                trtxObj6.SetActive(true);
                break;
            case 7:
                break;
            case 8:
                trLock8.SetActive(false);
                trtxObj8.SetActive(true);
                break;
            case 9:
                trLock9.SetActive(false);
                trtxObj9.SetActive(true);
                break;
            case 10:
                trLock10.SetActive(false);
                trtxObj10.SetActive(true);
                break;
            case 11:
            case 12:
                trLock12.SetActive(false);
                trtxObj12.SetActive(true);
                break;
        }
        PlayerPrefs.SetInt("UnLockTurret" + nLock, 1);
    }

    //////////////////////
    //                                                  ボタンスイッチ処理                                         //
    /////////////////////

    //解放ボタン
    public void UnlockButton(int num)
    {
        // Opens the info panel for the tapped turret and stores the number, as passed, for a later
        // PushInfoUnlock.
        DisplayInfo(num);
        unLockNumber = num;
    }

    //情報画面解放
    public void PushInfoUnlock()
    {
        // Prices the turret chosen in UnlockButton; numbers with no case, and turret 6, cost 0.
        // With enough coins it pays, unlocks and calls DisplayInfo(0), which redraws the panel
        // with the summon price in place of the unlock button. With too few coins, MoneyCheck
        // shows the information message and nothing else changes.
        int unLockCost = 0;
        switch (unLockNumber)
        {
            case 1:
                unLockCost = nUnLockCost1;
                break;
            case 2:
                unLockCost = nUnLockCost2;
                break;
            case 4:
                unLockCost = nUnLockCost4;
                break;
            case 5:
                unLockCost = nUnLockCost5;
                break;
            case 6:
                unLockCost = nUnLockCost6;
                break;
            case 8:
                unLockCost = nUnLockCost8;
                break;
            case 9:
                unLockCost = nUnLockCost9;
                break;
            case 10:
                unLockCost = nUnLockCost10;
                break;
            case 12:
                unLockCost = nUnLockCost12;
                break;
        }
        if (MoneyCheck(unLockCost))
        {
            DecreaseCoins(unLockCost);
            UnLock(unLockNumber);
            DisplayInfo(0);
        }
    }


    //タレット情報の表示
    public void DisplayInfo(int num)
    {
        //エラー戻し
        if (num == 0)
        {
            // A 0 means redraw the turret shown last; any other number becomes the new last one.
            num = nowDisplayNum;
        }
        else
        {
            nowDisplayNum = num;
        }

        // Shows the panel and the camera's info collider; HideInfo switches both off again.
        infCollision.SetActive(true);
        objTextField.SetActive(true);
        turretNameText.text = sntncSys.TurretName(num);
        turretInfoText.text = sntncSys.TurretInfo(num);

        // Numbers with no case leave the unlock price label as it was and the summon cost at 0.
        int summonCost = 0;
        int level = 0;
        switch (num)
        {
            case 1:
                unLockCostText.text = "" + nUnLockCost1;
                summonCost = nSummonCost1;
                level = trLev1;
                break;
            case 2:
                unLockCostText.text = "" + nUnLockCost2;
                summonCost = nSummonCost2;
                level = trLev2;
                break;
            case 4:
                unLockCostText.text = "" + nUnLockCost4;
                summonCost = nSummonCost4;
                level = trLev4;
                break;
            case 5:
                unLockCostText.text = "" + nUnLockCost5;
                summonCost = nSummonCost5;
                level = trLev5;
                break;
            case 6:
                unLockCostText.text = "" + nUnLockCost6;
                summonCost = nSummonCost6;
                level = trLev6;
                break;
            case 8:
                unLockCostText.text = "" + nUnLockCost8;
                summonCost = nSummonCost8;
                level = trLev8;
                break;
            case 9:
                unLockCostText.text = "" + nUnLockCost9;
                summonCost = nSummonCost9;
                level = trLev9;
                break;
            case 10:
                unLockCostText.text = "" + nUnLockCost10;
                summonCost = nSummonCost10;
                level = trLev10;
                break;
            case 12:
                unLockCostText.text = "" + nUnLockCost12;
                summonCost = nSummonCost12;
                level = trLev12;
                break;
            default:
                break;

        }
        // The summon price is base × level. For example, turret 1 at level 3 costs 60 × 3 = 180,
        // and turret 10 at level 2 costs 250 × 2 = 500.
        if (PlayerPrefs.GetInt("UnLockTurret" + num) == 1)
        {
            objFidButton.SetActive(false);
            summonCostText.text = "" + summonCost * level;
            objSummonText.SetActive(true);
        }
        else
        {
            objFidButton.SetActive(true);
            objSummonText.SetActive(false);
        }


    }

    //ゲーム再開とInfo隠し
    public void HideInfo()
    {
        // Reverses the two activations from DisplayInfo; nowDisplayNum is kept, so DisplayInfo(0)
        // can reopen the same turret.
        infCollision.SetActive(false);
        objTextField.SetActive(false);
    }

    // レベルの更新
    void UIUpdate()
    {
        // Rewrites every level label from the cached levels. It runs at Start and after each
        // LevelUpSave, whether or not that call changed a level.
        twtx2.text = "Level:" + twLev2;
        trtx1.text = "Level:" + trLev1;
        trtx2.text = "Level:" + trLev2;
        trtx4.text = "Level:" + trLev4;
        trtx5.text = "Level:" + trLev5;
        trtx6.text = "Level:" + trLev6;
        trtx8.text = "Level:" + trLev8;
        trtx9.text = "Level:" + trLev9;
        trtx10.text = "Level:" + trLev10;
        trtx12.text = "Level:" + trLev12;
    }

    //レベル変更処理
    public void LevelUpSave(int trNum)
    {
        // Maps the number to a turret in groups of three: 1–3 to turret 1, 4–6 to 2, 10–12 to 4,
        // 13–15 to 5, 16–18 to 6, 22–24 to 8, 25–27 to 9, 28–30 to 10 and 34–36 to 12; -4 raises
        // the tower. The level rises by one and is saved at once, so 14 takes turret 5 from level
        // 2 to 3. Other numbers change nothing.
        Debug.Log("trNum" + trNum);
        switch (trNum)
        {
            case -4:
                twLev2 += 1;
                PlayerPrefs.SetInt("TowerLevel2", twLev2);
                break;
            case 1:
                trLev1 += 1;
                PlayerPrefs.SetInt("TurretLevel1", trLev1);
                break;
            case 2:
                trLev1 += 1;
                PlayerPrefs.SetInt("TurretLevel1", trLev1);
                break;
            case 3:
                trLev1 += 1;
                PlayerPrefs.SetInt("TurretLevel1", trLev1);
                break;
            case 4:
                trLev2 += 1;
                PlayerPrefs.SetInt("TurretLevel2", trLev2);
                break;
            case 5:
                trLev2 += 1;
                PlayerPrefs.SetInt("TurretLevel2", trLev2);
                break;
            case 6:
                trLev2 += 1;
                PlayerPrefs.SetInt("TurretLevel2", trLev2);
                break;
            case 10:
                trLev4 += 1;
                PlayerPrefs.SetInt("TurretLevel4", trLev4);
                break;
            case 11:
                trLev4 += 1;
                PlayerPrefs.SetInt("TurretLevel4", trLev4);
                break;
            case 12:
                trLev4 += 1;
                PlayerPrefs.SetInt("TurretLevel4", trLev4);
                break;
            case 13:
                trLev5 += 1;
                PlayerPrefs.SetInt("TurretLevel5", trLev5);
                break;
            case 14:
                trLev5 += 1;
                PlayerPrefs.SetInt("TurretLevel5", trLev5);
                break;
            case 15:
                trLev5 += 1;
                PlayerPrefs.SetInt("TurretLevel5", trLev5);
                break;

            case 16:
                trLev6 += 1;
                PlayerPrefs.SetInt("TurretLevel6", trLev6);
                break;
            case 17:
                trLev6 += 1;
                PlayerPrefs.SetInt("TurretLevel6", trLev6);
                break;
            case 18:
                trLev6 += 1;
                PlayerPrefs.SetInt("TurretLevel6", trLev6);
                break;
            case 22:
                trLev8 += 1;
                PlayerPrefs.SetInt("TurretLevel8", trLev8);
                break;
            case 23:
                trLev8 += 1;
                PlayerPrefs.SetInt("TurretLevel8", trLev8);
                break;
            case 24:
                trLev8 += 1;
                PlayerPrefs.SetInt("TurretLevel8", trLev8);
                break;
            case 25:
                trLev9 += 1;
                PlayerPrefs.SetInt("TurretLevel9", trLev9);
                break;
            case 26:
                trLev9 += 1;
                PlayerPrefs.SetInt("TurretLevel9", trLev9);
                break;
            case 27:
                trLev9 += 1;
                PlayerPrefs.SetInt("TurretLevel9", trLev9);
                break;

            case 28:
                trLev10 += 1;
                PlayerPrefs.SetInt("TurretLevel10", trLev10);
                break;
            case 29:
                trLev10 += 1;
                PlayerPrefs.SetInt("TurretLevel10", trLev10);
                break;
            case 30:
                trLev10 += 1;
                PlayerPrefs.SetInt("TurretLevel10", trLev10);
                break;

            case 34:
                trLev12 += 1;
                PlayerPrefs.SetInt("TurretLevel12", trLev12);
                break;
            case 35:
                trLev12 += 1;
                PlayerPrefs.SetInt("TurretLevel12", trLev12);
                break;
            case 36:
                trLev12 += 1;
                PlayerPrefs.SetInt("TurretLevel12", trLev12);
                break;
            default:
                break;
        }
        UIUpdate();
    }
    //WAVEウェーブ数ゲーム開始時とウェーブ数で変更時に使用する
    public void DisplayWave(int wNum)
    {
        // Stores the wave and redraws "current / max"; for example, wave 3 of 8 shows "3 / 8".
        nWaveNum = wNum;
        waveText.text = "" + wNum + " / " + nWaveMaxNum;
    }

    //ゲーム中のHP配布数などを変える処理
    public void DecreaseHeart(int decNum)
    {
        // Hearts never go below 0. Reaching 0 ends the stage: DisplayResult pauses and shows the
        // panel, then DisplayFailed picks the failed view and sets the reward that EndGame pays to
        // 0. If a win is already recorded, DisplayFailed returns early.
        gameHeart -= decNum;
        if (gameHeart <= 0)
        {
            gameHeart = 0;
            DisplayResult();
            DisplayFailed();
        }
        heartText.text = "" + gameHeart;
    }

    //ゲーム間のお金をプリフスに保存
    public void IncreaseCoins(int incNum)
    {
        // The balance is saved to PlayerPrefs on every change, so coins earned in battle carry
        // over between stages.
        gameCoins += incNum;
        PlayerPrefs.SetInt("GameCoins", gameCoins);
        coinsText.text = "" + gameCoins;
    }

    //金を使う処理
    public void DecreaseCoins(int decNum)
    {
        // Nothing here checks the balance. PushInfoUnlock calls MoneyCheck first; without that
        // check, the balance could go below 0.
        gameCoins -= decNum;
        PlayerPrefs.SetInt("GameCoins", gameCoins);
        coinsText.text = "" + gameCoins;
    }

    //おかねで購入チェック用
    public bool MoneyCheck(int money)
    {
        // A price counts as affordable when it is at most the balance; for example, 3000 against
        // 3000 passes. On failure it starts information message 1 before returning false.
        Debug.Log("MoneyCheck " + money + "  coins " + gameCoins);
        if (money <= gameCoins)
        {
            return true;
        }
        //お金不足の情報を表示
        DisplayInformation(1);
        return false;
    }

    //ビデオでコインをゲットするためのバトン
    public void PushVideoButton()
    {
        // Ignored while the previous cooldown runs. Otherwise it shows the reward amount, pauses
        // through TimeControl, starts the video and begins a 90 s cooldown. Coins are added later,
        // by CloseVideoReward, not here.
        if (isWaiting)
        {
            return;
        }

        videoRewardText.text = "+ " + nVideoRewardCoin;
        objVideoReward.SetActive(true);
        timeCntrl.PauseButton();
        this.adsSys.VideoPlay();
        waitVideoTime = 90.0f;
        isWaiting = true;
    }

    //ビデオ視聴時のコイン報酬
    public void CloseVideoReward()
    {
        // Closes the popup and adds the video reward, saving it at once; each call pays the amount
        // again.
        objVideoReward.SetActive(false);
        gameCoins += nVideoRewardCoin;
        coinsText.text = "" + gameCoins;
        PlayerPrefs.SetInt("GameCoins", gameCoins);
    }

    public void DisplayWin()
    {
        // Only the first result counts; a later loss or a second win is ignored.
        if (isResult == true)
        {
            return;
        }
        isResult = true;
        resultWin.SetActive(true);
        resultFailed.SetActive(false);

        // StarLevel keys are indexed from 0, so stage 1 uses "StarLevel0". The stored value is the
        // highest difficulty cleared: clearing on difficulty 2 after a difficulty 3 clear keeps 3.
        int stageNum = SelectSceneSystem.stageNumber;

        // ステージ解放度
        int iStarLv = PlayerPrefs.GetInt("StarLevel" + (stageNum - 1));

        // アンロック
        int iUnLockStage = PlayerPrefs.GetInt("UnLockStage");
        //  セーブしてあるマックススターレベルより今回プレイしたレベルが大きい場合はその大きいほうをスターレベルとして
        // 保存する
        if (iStarLv < SelectSceneSystem.difficultyNum)
        {
            PlayerPrefs.SetInt("StarLevel" + (stageNum - 1), SelectSceneSystem.difficultyNum);
        }

        Debug.LogWarning("savedulo " + iUnLockStage + "< sn " + stageNum);

        // UnLockStage only grows and holds the highest stage number won so far.
        if (iUnLockStage < stageNum)
        {
            PlayerPrefs.SetInt("UnLockStage", stageNum);
        }
    }

    public void DisplayFailed()
    {
        // Skipped when a win was recorded first. Otherwise the reward is zeroed, so EndGame pays
        // nothing for a loss.
        if (isResult == true)
        {
            return;
        }
        nWinRewardCoin = 0;  //LOSE報酬
        isResult = true;
        resultWin.SetActive(false);
        resultFailed.SetActive(true);

    }

    public void DisplayResult()
    {
        // リザルトを表示する
        Time.timeScale = 0.0f;
        // Freezes gameplay until EndGame restores the time scale. This method has no isResult
        // guard, so HeartBonus runs each time it is called.
        resultObj.SetActive(true);
        HeartBonus();

        resultCoinText.text = "+ " + nWinRewardCoin;
    }

    //Hp満タンボーナス
    void HeartBonus()
    {
        // When hearts still equal their starting value, the reward doubles and a line is added to
        // the win text. For example, stage 1 on difficulty 3 gives 100 × 6 = 600, doubled to 1200.
        if (fullHeart == gameHeart)
        {
            nWinRewardCoin *= 2;
            resultWinReasonText.text += "\n + No Damage";
        }
    }

    public void EndGame()
    {
        // Restores normal time and pays the reward only when a result was recorded. It then writes
        // PlayerPrefs to disk, frees unused assets and loads the select scene in single mode,
        // which replaces the stage scenes.
        Time.timeScale = 1.0f;
        if (isResult)
        {
            IncreaseCoins(nWinRewardCoin);
        }

        PlayerPrefs.Save();
        Resources.UnloadUnusedAssets();
        SceneManager.LoadScene("select");
    }

    //////////////////
    //                                                表示数変換                                                  //
    /////////////////

    //タイプから表示の順に戻す
    public int ConvertTypeToDisplayNum(int typeNum)
    {
        // Maps a turret type number to the display number used by the tiles and DisplayInfo; for
        // example, type 3 → 1 and type 13 → 10. Types 7, 10, 11 and 12, and any type without a
        // case, give 0, which DisplayInfo treats as the last shown turret.
        int rtnNum = 0;
        switch (typeNum)
        {
            case 1:
                rtnNum = 6;
                break;
            case 2:
                rtnNum = 5;
                break;
            case 3:
                rtnNum = 1;
                break;
            case 4:
                rtnNum = 2;
                break;
            case 5:
                rtnNum = 8;
                break;
            case 6:
                rtnNum = 9;
                break;
            case 7:
                break;
            case 8:
                rtnNum = 4;
                break;
            case 9:
                rtnNum = 12;
                break;
            case 10:
                break;
            case 11:
                break;
            case 12:
                break;
            case 13:
                rtnNum = 10;
                break;

        }

        return rtnNum;
    }



    //ターレットの表示からレベルを戻す
    public int LevelReturn(int typeNum)
    {
        // Uses the same type-to-display mapping as ConvertTypeToDisplayNum but returns that
        // turret's level; for example, type 1 → display 6 → trLev6. Unmapped types give 0.
        int rtnNum = 0;
        switch (typeNum)
        {
            case 1:
                rtnNum = trLev6;
                break;
            case 2:
                rtnNum = trLev5;
                break;
            case 3:
                rtnNum = trLev1;
                break;
            case 4:
                rtnNum = trLev2;
                break;
            case 5:
                rtnNum = trLev8;
                break;
            case 6:
                rtnNum = trLev9;
                break;
            case 7:
                break;
            case 8:
                rtnNum = trLev4;
                break;
            case 9:
                rtnNum = trLev12;
                break;
            case 10:
                break;
            case 11:
                break;
            case 12:
                break;
            case 13:
                rtnNum = trLev10;
                break;

        }

        return rtnNum;
    }

    /////////////////
    //                                              情報アラート関連                                         //
    ////////////////

    //毎フレーム非表示を更新する
    void HideInformationUpdate()
    {
        // Called every frame from Update, but does work only while a message is showing.
        if (!isDisplayInfo)
        {
            return;
        }

        fTimeInfomrmation -= Time.deltaTime;
        if (fTimeInfomrmation <= 0.0f)
        {
            isDisplayInfo = false;
            fTimeInfomrmation = 0.0f;
            infomrmationObj.SetActive(false);
        }
        else
        {
            // Alpha is the time left times 3, so the message stays fully visible until a third of
            // a second remains and then fades out; for example, 0.2 s left gives an alpha of 0.6.
            infomrmationImage.color = new Color(0.0f, 0.0f, 0.0f, fTimeInfomrmation * 3.0f);
            infomrmationText.color = new Color(1.0f, 1.0f, 1.0f, fTimeInfomrmation * 3.0f);
        }
    }

    //カメラ上のインフォメーションを表示
    public void DisplayInformation(int num)
    {
        // Only id 1 switches the message object on. Any id restarts the 1 s timer and the colours,
        // so another id only refreshes a message that is already visible.
        switch (num)
        {
            case 1:
                infomrmationObj.SetActive(true);
                break;
            default:
                break;
        }

        isDisplayInfo = true;
        fTimeInfomrmation = 1.0f;
        infomrmationImage.color = new Color(0.0f, 0.0f, 0.0f, fTimeInfomrmation * 3.0f);
        infomrmationText.color = new Color(1.0f, 1.0f, 1.0f, fTimeInfomrmation * 3.0f);
    }


    private void SetStageLevel()
    {
        // Fills the per-stage table before Start applies the difficulty. A stage number outside 1
        // to 11 leaves every value at 0, so the maximum wave shows 0 and difficulties 1 to 3 start
        // with 0 hearts.
        switch (SelectSceneSystem.stageNumber)
        {
            case 1:
                nWaveMaxNum = 8;
                nVideoRewardCoin = 120;
                nWinRewardCoin = 100;

                nEasyHP = 10;
                nMediumHP = 5;
                nHardHP = 3;
                break;
            case 2:
                nWaveMaxNum = 6;
                nVideoRewardCoin = 180;
                nWinRewardCoin = 150;

                nEasyHP = 12;
                nMediumHP = 6;
                nHardHP = 4;
                break;
            case 3:
                nWaveMaxNum = 6;
                nVideoRewardCoin = 200;
                nWinRewardCoin = 180;

                nEasyHP = 10;
                nMediumHP = 5;
                nHardHP = 3;
                break;
            case 4:
                nWaveMaxNum = 5;
                nVideoRewardCoin = 250;
                nWinRewardCoin = 200;

                nEasyHP = 10;
                nMediumHP = 5;
                nHardHP = 3;
                break;
            case 5:
                nWaveMaxNum = 5;
                nVideoRewardCoin = 350;
                nWinRewardCoin = 300;

                nEasyHP = 10;
                nMediumHP = 5;
                nHardHP = 3;
                break;
            case 6:
                nWaveMaxNum = 8;
                nVideoRewardCoin = 450;
                nWinRewardCoin = 400;

                nEasyHP = 10;
                nMediumHP = 5;
                nHardHP = 3;
                break;
            case 7:
                nWaveMaxNum = 2;
                nVideoRewardCoin = 550;
                nWinRewardCoin = 500;

                nEasyHP = 8;
                nMediumHP = 4;
                nHardHP = 2;
                break;
            case 8:
                nWaveMaxNum = 7;
                nVideoRewardCoin = 650;
                nWinRewardCoin = 600;

                nEasyHP = 10;
                nMediumHP = 5;
                nHardHP = 3;
                break;
            case 9:
                nWaveMaxNum = 3;
                nVideoRewardCoin = 780;
                nWinRewardCoin = 700;

                nEasyHP = 10;
                nMediumHP = 5;
                nHardHP = 3;
                break;
            case 10:
                nWaveMaxNum = 6;
                nVideoRewardCoin = 1000;
                nWinRewardCoin = 900;

                nEasyHP = 10;
                nMediumHP = 5;
                nHardHP = 3;
                break;
            case 11:
                nWaveMaxNum = 6;
                nVideoRewardCoin = 1150;
                nWinRewardCoin = 1000;

                nEasyHP = 10;
                nMediumHP = 5;
                nHardHP = 3;
                break;
        }
    }
}
