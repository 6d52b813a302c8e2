/*
 * Runs a stage's enemy waves. After a countdown of about five seconds it starts one of the
 * TimeSpawnN coroutines, chosen by spawNum, which places enemies at this object's child transforms
 * over time. Every spawn goes through EnemyInst, which clones the enemy base prefab, passes it the
 * effect prefabs and shared references, and adds one to enemyCount through EnemyCount. EnemyCount
 * is the only caller of WaveControl. Once the running coroutine has set isWaveLast and the count
 * is zero or below, it either advances waveNum and restarts the same coroutine with the next wave
 * number, or, on the wave equal to GameSystem's nWaveMaxNum, shows the win and result displays.
 * Start fills spawPos and the prefab fields that every spawn reads before it starts the countdown,
 * so no spawn can happen before they are set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SpawnSystem : MonoBehaviour
{

    /// <summary>
    /// Every enemy gets this reference, and EnemyCount reads isResult and nWaveMaxNum from it.
    /// </summary>
    private GameSystem gameSys; //GameSystemスクリプトの取得用
	/// <summary>
	/// Prefab that EnemyInst clones for every enemy. It must carry an EnemySystem component, or the
	/// GetComponent result there is null and the field assignments that follow throw.
	/// </summary>
	private GameObject eneBase; //エネミーのマスター格納

    /// <summary>
    /// Holds only the EnemySystem of the most recently spawned enemy; each EnemyInst call
    /// overwrites it.
    /// </summary>
    private EnemySystem eneSys; //EnemySystemスクリプトの取得用

    /// <summary>
    /// Selects the spawn pattern. GameStart and WaveControl start the method named "TimeSpawn"
    /// followed by this number, so it has to match one of TimeSpawn1 to TimeSpawn11. Stages 2 and 4
    /// overwrite it in Start. Every other stage uses the value already set on the component.
    /// </summary>
    public int spawNum; //出現地点の数

    /// <summary>
    /// Base for every spawned enemy's level. The coroutines pass spawnLevel + wave number,
    /// sometimes with a fixed offset added or subtracted. Stages 2 and 4 set it to 20 and 30 in
    /// Start.
    /// </summary>
    public int spawnLevel = 1; //初期スポーンLv

    private GameObject hpBarPre; //HPBarのプレハブ格納

    /// <summary>
    /// These five prefabs, like the HP bar, hit effects and coin effect, are loaded once in Start
    /// and then passed on to each enemy in EnemyInst. This class never instantiates them itself.
    /// </summary>
    private GameObject moneyEff; //アプリ追加落とし用エフェクト格納
    private GameObject appBurnEff; //アプリ追加落とし用エフェクト格納
    private GameObject appPoisonEff; //アプリ追加落とし用エフェクト格納
    private GameObject appParalyEff; //アプリ追加落とし用エフェクト格納
    private GameObject appWealthEff; //アプリ追加落とし用エフェクト格納

    private GameObject getCoinEff;  //コイン獲得した際のエフェクト格納

    private GameObject hitEffect1; //EneHit1Eff
    private GameObject hitEffect2; //EneHit2Eff

	/// <summary>
	/// Found by scene path in Start. StartCount shows it during the countdown and hides it just
	/// before the first wave.
	/// </summary>
	private GameObject countUI; //スタート前のカウント
    private Text countText; //スタート前のカウントテキスト

    /// <summary>
    /// Starts at 1 and rises by one in WaveUpdate, the only place it changes. Its value is passed
    /// to the TimeSpawn coroutine as the wave to play, and it is compared with nWaveMaxNum to
    /// detect the final wave.
    /// </summary>
    private int waveNum = 1; //WAVEの回数のカウント
    /// <summary>
    /// EnemyInst adds one per spawn, and code outside this class changes it through the public
    /// EnemyCount. A value of zero or below ends a wave only if isWaveLast is also set.
    /// </summary>
    private int enemyCount = 0; //エネミーの数のカウント 

    /// <summary>
    /// A TimeSpawn coroutine sets this after its last spawn, and EnemyCount clears it just before
    /// the next wave starts. It stops a wave from ending while spawns are still pending, for
    /// example during a long pause between groups when every enemy spawned so far is already gone.
    /// </summary>
    private bool isWaveLast = false; //各WAVEの最後スポーンが終了したかのフラグ

    /// <summary>
    /// Direct children of this object, in sibling order. The posNum given to EnemyInst indexes this
    /// array, so reordering, adding or removing children changes which point each coroutine uses,
    /// or makes an index go out of range.
    /// </summary>
    private Transform[] spawPos;//出現地点の座標格納用配列

    /// <summary>
    /// Loads the prefabs, wires up scene references, collects the spawn points, applies stage
    /// settings and then starts the countdown. Each Resources.Load result is cast with "as", so an
    /// asset that is missing or is not a GameObject leaves its field null here without any error.
    /// </summary>
    void Start()
    {
        //エフェクト系のプレハブを格納
        hpBarPre = Resources.Load("HPbar") as GameObject;

        moneyEff = Resources.Load("Effect/MoneyEff") as GameObject;
        appBurnEff = Resources.Load("Effect/AppBurn") as GameObject;
        appPoisonEff = Resources.Load("Effect/AppPoison") as GameObject;
        appParalyEff = Resources.Load("Effect/AppParalysis") as GameObject;
        appWealthEff = Resources.Load("Effect/AppCrystal") as GameObject;

        hitEffect1 = Resources.Load("Effect/HitEff1")as GameObject;
        hitEffect2 = Resources.Load("Effect/HitEff2")as GameObject;

        getCoinEff = Resources.Load("GetCoinUI") as GameObject;

		//ゲームシステムを取得
		GameObject gameSysObj = GameObject.Find("System");
        // GameObject.Find returns null when no active object named System exists, and GetComponent
        // then throws.
        gameSys = gameSysObj.GetComponent<GameSystem>();
        //ゲーム開始前カウントを取得
        countUI = GameObject.Find("Canvas/Panel/Count");
        // FindChild searches only the direct children of Count for one named Number.
        countText = countUI.transform.FindChild("Number").GetComponent<Text>();
        //エネミーの母体を取得
		eneBase = Resources.Load("EnemyBase") as GameObject ;

        //アトリビュートからSpawPointの子供を全て格納
        int spawChildNum = gameObject.transform.childCount;
        // The array is sized from childCount before the loop, so each child gets exactly one slot
        // and i ends equal to the length.
        spawPos = new Transform[spawChildNum];
        int i = 0;
        // Iterating a Transform yields only its direct children, not deeper descendants.
        foreach(Transform spaw in transform)
        {
			spawPos[i] = spaw;
            i++;
        }

        //ステージ4の時に、優先度の低いところを非表示に切り替え
        //ステージによってスポーン数を変更
        int stageNum = SelectSceneSystem.stageNumber;

        // Only stages 2 and 4 change anything here. On every other stage all points stay active,
        // and spawNum and spawnLevel keep the values the component already holds.
        switch (stageNum)
        {
            //ステージ2の設定
            case 2:
                // Points 9 and 10 are only deactivated; they stay in spawPos. TimeSpawn2 and
                // TimeSpawn4, the coroutines these stages select, never use those indices. Both
                // stages still need at least 11 children, or these lines throw
                // IndexOutOfRangeException.
                spawPos[9].gameObject.SetActive(false);
                spawPos[10].gameObject.SetActive(false);

                spawNum = 2;
                // Example: on stage 2, TimeSpawn2 wave 3 spawns its enemies at level 20 + 3 = 23.
                spawnLevel = 20;

                break;
            //ステージ4の設定
            case 4:
                spawPos[9].gameObject.SetActive(false);
                spawPos[10].gameObject.SetActive(false);

                spawNum = 4;
                // Example: on stage 4, TimeSpawn4 wave 4 adds a further 5, which gives 30 + 4 + 5
                // = 39.
                spawnLevel = 30;
                break;
        }

        // Starts the countdown. The first wave begins only when StartCount finishes and calls
        // GameStart, about five seconds later.
        StartCoroutine("StartCount");
    }

    /// <summary>
    /// Spawns one enemy of type eneType and level eneLevel at spawPos[posNum] with no rotation,
    /// then fills its EnemySystem fields with the shared prefabs and references. posNum must be
    /// below the number of children. The enemy is counted only after it has been fully set up.
    /// </summary>
    void EnemyInst(int eneType, int eneLevel, int posNum)
    {
        //敵の複製
        GameObject eneObj = Instantiate(eneBase, spawPos[posNum].position, Quaternion.identity) as GameObject;

        //EnemySystemスクリプト情報の取得
        eneSys = eneObj.GetComponent<EnemySystem>();

        //敵のタイプを設定
        eneSys.type = eneType;

        //敵のレベルを設定
        eneSys.level = eneLevel;

        //敵の出現地点を設定
        eneSys.passID = posNum;

        //HPバーのプレハブを設定
        eneSys.hpBarPre = hpBarPre;

        //アプリでの追加ドロップのエフェクトを設定
        eneSys.moneyEff = moneyEff;
        // Both hit effects are passed to every enemy whatever its type.
        eneSys.appHitEff1 = hitEffect1;
        eneSys.appHitEff2 = hitEffect2;
        eneSys.appBurnEff = appBurnEff;
        eneSys.appPoisonEff = appPoisonEff;
        eneSys.appParalyEff = appParalyEff;
        eneSys.appWealthEff = appWealthEff;

        //獲得コインエフェクトを設定
        eneSys.getCoinEff = getCoinEff;

        //GameSystemのオブジェクトを設定
		eneSys.gameSys = gameSys;
        // Gives the enemy a reference back to this component. Its public EnemyCount is how a
        // change in the number of live enemies reaches the wave logic.
        eneSys.SpawnSys = this;

        // If enemyCount was zero or more before this call, it is at least 1 afterwards, so this
        // call cannot end a wave.
        EnemyCount(1);
	}

    //コルーチンのスタート
    void GameStart()
    {
        // Starts a coroutine by name. For example, spawNum 4 starts TimeSpawn4 with wvNum 1.
        // waveNum is an int passed by value, so the running coroutine keeps the number it started
        // with even after waveNum changes.
        StartCoroutine("TimeSpawn" + spawNum, waveNum);
    }

    void Update()
    {

    }

    //ウェーブ数にあわせてスポーン位置を変える
    void WaveControl()
    {

        
            // Called only from EnemyCount once a wave has ended. The wave number has to rise first
            // so the coroutine receives the new value; after wave 2, for example, TimeSpawnN
            // starts with 3.
            WaveUpdate();

            // If the selected coroutine has no case for the new wave number, it spawns nothing and
            // only sets isWaveLast.
            StartCoroutine("TimeSpawn" + spawNum, waveNum);
    }

    //ウェーブ数を増やす
    void WaveUpdate()
    {
        waveNum++;
        // GameSystem receives the number that is about to be spawned, not the one just finished.
        gameSys.DisplayWave(waveNum);
    }

    //エネミーの生存数を確認
    //生存数からスポーン位置のウェーブ数を切り替える
    public void EnemyCount(int cont)
    {
        // Once GameSystem reports a result, every change is ignored, including the change to the
        // count itself.
        if (gameSys.isResult == true) return;

        // EnemyInst passes +1, and TimeSpawn10 passes 0 to rerun the checks below without changing
        // the count. Any other value comes from callers outside this class.
        enemyCount += cont;

        // Clearing the final wave ends the stage instead of starting another. The test is an
        // equality, so it depends on waveNum landing exactly on nWaveMaxNum.
        if (waveNum == gameSys.nWaveMaxNum)
        {
            
            // Both conditions are needed. For example, if three enemies have spawned and all three
            // are gone while the coroutine waits before its next group, enemyCount is 0 but
            // isWaveLast is still false, so nothing happens yet.
            if (enemyCount <= 0 && isWaveLast == true)
            {               

                // No further coroutine is started on this path, so spawning stops after the final
                // wave.
                gameSys.DisplayWin();
                gameSys.DisplayResult();                
            }
        }
        else
        {
            if (enemyCount <= 0 && isWaveLast == true)
            {
                // Cleared before WaveControl so that count changes during the next wave cannot end
                // it early, before its coroutine sets the flag again.
                isWaveLast = false;
                WaveControl();
            }
        }

        

    }

	//TEST用のスポーン用
	IEnumerator TimeSpawnTest()
	{
		// Spawns 110 type 1 enemies at point 0, one per second, with levels rising by one from
		// spawnLevel to spawnLevel + 109. It never sets isWaveLast, so it cannot end a wave.
		for (int i = 0; i < 110; i++) {
			
				yield return new WaitForSeconds(1f);
				EnemyInst(1, spawnLevel + i, 0);
			
		}
	}

    #region 2箇所の地点からスポーンするパターン
    //各敵スポーン用のコルーチン
    IEnumerator TimeSpawn1(int wvNum)
    {
        // Every case uses only point 0, with one spawn per second; wave 8 is the largest at 7
        // enemies. Each case ends right after a spawn, with no wait before isWaveLast is set. The
        // last enemy is therefore still counted, and its later removal lets EnemyCount end the
        // wave.
        switch (wvNum)
        {
            //wave1

            case 1:
                for (int i = 0; i < 2; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(1, (spawnLevel + wvNum), 0);
                }

                break;
            //wave2
            case 2:
                for (int i = 0; i < 3; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(2, (spawnLevel + wvNum), 0);
                }

                break;
            //---
            //wave3
            case 3:
                for (int i = 0; i < 3; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(1, (spawnLevel + wvNum), 0);
                }

                break;
            //wave4
            case 4:
                for (int i = 0; i < 5; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(1, (spawnLevel + wvNum), 0);
                }
                break;
            //wave5
            case 5:
                for (int i = 0; i < 3; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(2, (spawnLevel + wvNum), 0);
                }

                break;
            //wave6
            case 6:
                for (int i = 0; i < 3; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(1, (spawnLevel + wvNum), 0);
                }

                break;
            //wave7
            case 7:
                for (int i = 0; i < 3; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(1, (spawnLevel + wvNum), 0);
                }

                break;
            //wave8
            case 8:
                for (int i = 0; i < 7; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(1, (spawnLevel + wvNum), 0);
                }

                break;
        }


        // Reached only after every spawn of the wave. For a wave number with no case, it is
        // reached at once with nothing spawned.
        isWaveLast = true;

    }

    //各敵スポーン用のコルーチン
    IEnumerator TimeSpawn2(int wvNum)
    {
        // Uses only points 3 to 5, sometimes several in the same step. Wave 3, for example, spawns
        // at 3, 4 and 5 together twice, which gives 6 enemies at spawnLevel + 3.
        switch (wvNum)
        {
            case 1:
                for (int i = 0; i < 4; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(1, (spawnLevel + wvNum), 4);
                }

                break;
            case 2:
                for (int i = 0; i < 3; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(1, (spawnLevel + wvNum), 3);
                    EnemyInst(1, (spawnLevel + wvNum), 5);
                }

                break;
            //---
            case 3:
                for (int i = 0; i < 2; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(1, (spawnLevel + wvNum), 3);
                    EnemyInst(1, (spawnLevel + wvNum), 4);
                    EnemyInst(1, (spawnLevel + wvNum), 5);
                }

                break;
            case 4:
                for (int i = 0; i < 5; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(1, (spawnLevel + wvNum), 3);
                    EnemyInst(1, (spawnLevel + wvNum), 5);

                }
                break;
            case 5:
                for (int i = 0; i < 3; i++)
                {
                    yield return new WaitForSeconds(1f);
                    // Wave 5 is the only wave of this pattern that uses type 2, with 6 enemies in
                    // all.
                    EnemyInst(2, (spawnLevel + wvNum), 3);
                    EnemyInst(2, (spawnLevel + wvNum), 5);

                }

                break;
            case 6:
                for (int i = 0; i < 4; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(1, (spawnLevel + wvNum), 3);
                    EnemyInst(1, (spawnLevel + wvNum), 4);
                    EnemyInst(1, (spawnLevel + wvNum), 5);

                }

                break;
        }

        isWaveLast = true;
    }

    //各敵スポーン用のコルーチン
    IEnumerator TimeSpawn3(int wvNum)
    {
        // Uses only points 0 to 2. Each wave's levels are spawnLevel + wave number, with no extra
        // offset.
        switch (wvNum)
        {
            case 1:
                for (int i = 0; i < 4; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(1, (spawnLevel + wvNum), 1);
                }

                break;
            case 2:
                for (int i = 0; i < 3; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(2, (spawnLevel + wvNum), 2);
                }

                break;
            //---
            case 3:
                for (int i = 0; i < 2; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(1, (spawnLevel + wvNum), 1);

                }
                // An extra 3-second pause between the two groups. The wave spawns 6 enemies over
                // about 1 + 1 + 3 + 1 + 1 = 7 seconds.
                yield return new WaitForSeconds(3f);
                for (int i = 0; i < 2; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(1, (spawnLevel + wvNum), 0);
                    EnemyInst(1, (spawnLevel + wvNum), 1);
                }

                break;
            case 4:
                for (int i = 0; i < 4; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(1, (spawnLevel + wvNum), 0);
                    // Every step pairs a type 1 at point 0 with a type 2 at point 2: 8 enemies
                    // over 4 seconds.
                    EnemyInst(2, (spawnLevel + wvNum), 2);

                }
                break;
            case 5:
                for (int i = 0; i < 4; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(1, (spawnLevel + wvNum), 0);
                    EnemyInst(1, (spawnLevel + wvNum), 1);
                    EnemyInst(2, (spawnLevel + wvNum), 2);

                }

                break;
            case 6:
                for (int i = 0; i < 5; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(1, (spawnLevel + wvNum), 0);
                    EnemyInst(1, (spawnLevel + wvNum), 1);
                    EnemyInst(2, (spawnLevel + wvNum), 2);

                }

                break;
        }

        isWaveLast = true;
    }

    #endregion

    #region 3箇所の地点からスポーンするパターン
    //各敵スポーン用のコルーチン
    IEnumerator TimeSpawn4(int wvNum)
    {
        // Spreads across points 0 to 8, the range stage 4 keeps active. Some waves add a fixed
        // bonus to the level: +3 in wave 3 and +5 in wave 4.
        switch (wvNum)
        {
            //wave1
            case 1:
                // i runs from 0 to 8 and doubles as the point index: one enemy per point every 1.5
                // seconds, 9 enemies over 13.5 seconds.
                for (int i = 0; i < 9; i++)
                {
                    yield return new WaitForSeconds(1.5f);
                    EnemyInst(1, (spawnLevel + wvNum), i);

                }

                break;

            //wave2
            case 2:

                for (int i = 0; i < 2; i++)
                {
                    yield return new WaitForSeconds(1f);

                    // Five even-numbered points fire together, twice, for 10 enemies.
                    EnemyInst(1, (spawnLevel + wvNum), 0);
                    EnemyInst(1, (spawnLevel + wvNum), 2);
                    EnemyInst(1, (spawnLevel + wvNum), 4);
                    EnemyInst(1, (spawnLevel + wvNum), 6);
                    EnemyInst(1, (spawnLevel + wvNum), 8);

                }

                break;
            //wave3
            case 3:

                // Two sweeps over points 1 to 7, skipping 0 and 8. That gives 14 enemies at
                // spawnLevel + 6, or 36 on stage 4.
                for (int i = 1; i < 8; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(1, (spawnLevel + wvNum + 3), i);

                }
                for (int i = 1; i < 8; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(1, (spawnLevel + wvNum + 3), i);

                }

                break;
            //wave4
            case 4:
                for (int i = 0; i < 3; i++)
                {
                    yield return new WaitForSeconds(1f);
                    // Points 2, 3, 5 and 6 fire together three times: 12 enemies at spawnLevel +
                    // 9.
                    EnemyInst(1, (spawnLevel + wvNum + 5), 2);
                    EnemyInst(1, (spawnLevel + wvNum + 5), 3);
                    EnemyInst(1, (spawnLevel + wvNum + 5), 5);
                    EnemyInst(1, (spawnLevel + wvNum + 5), 6);


                }
                break;
            //wave5
            case 5:
                // Seven points fire each second for three seconds: 21 enemies, the most in this
                // pattern.
                for (int i = 0; i < 3; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(1, (spawnLevel + wvNum), 1);
                    EnemyInst(1, (spawnLevel + wvNum), 2);
                    EnemyInst(1, (spawnLevel + wvNum), 3);
                    EnemyInst(1, (spawnLevel + wvNum), 4);
                    EnemyInst(1, (spawnLevel + wvNum), 5);
                    EnemyInst(1, (spawnLevel + wvNum), 6);
                    EnemyInst(1, (spawnLevel + wvNum), 7);
                }

                break;
        }

        isWaveLast = true;
    }

    //各敵スポーン用のコルーチン
    IEnumerator TimeSpawn5(int wvNum)
    {
        // Uses points 0 to 2. Waves 1 to 3 each use one point in turn, with wave 2 using type 2.
        // Wave 4 runs all three points one after another, 9 spawns over 9 seconds. Wave 5 fires
        // all three together four times with +10 levels.
        switch (wvNum)
        {
            case 1:
                for (int i = 0; i < 5; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(1, (spawnLevel + wvNum), 0);
                }

                break;
            case 2:
                for (int i = 0; i < 5; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(2, (spawnLevel + wvNum), 1);
                }

                break;
            //---
            case 3:
                for (int i = 0; i < 5; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(1, (spawnLevel + wvNum), 2);

                }

                break;
            case 4:
                for (int i = 0; i < 3; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(1, (spawnLevel + wvNum), 0);
                }
                for (int i = 0; i < 3; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(2, (spawnLevel + wvNum), 1);
                }
                for (int i = 0; i < 3; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(1, (spawnLevel + wvNum), 2);
                }

                break;
            case 5:
                for (int i = 0; i < 4; i++)
                {
                    yield return new WaitForSeconds(1f);
                    // With a spawnLevel of 1, this gives 1 + 5 + 10 = 16.
                    EnemyInst(1, (spawnLevel + wvNum + 10), 0);
                    EnemyInst(2, (spawnLevel + wvNum + 10), 1);
                    EnemyInst(1, (spawnLevel + wvNum + 10), 2);

                }

                break;
        }

        isWaveLast = true;
    }



    //各敵スポーン用のコルーチン
    IEnumerator TimeSpawn6(int wvNum)
    {
        // Uses points 0 to 7, with shorter gaps of 0.4 and 0.5 seconds than most other patterns.
        switch (wvNum)
        {
            case 1:
                // Written out step by step to visit the points in the order 0, 5, 1, 7, 2, 6: six
                // type 2 enemies, 0.4 seconds apart.
                yield return new WaitForSeconds(0.4f);
                EnemyInst(2, (spawnLevel + wvNum), 0);
                yield return new WaitForSeconds(0.4f);
                EnemyInst(2, (spawnLevel + wvNum), 5);
                yield return new WaitForSeconds(0.4f);
                EnemyInst(2, (spawnLevel + wvNum), 1);
                yield return new WaitForSeconds(0.4f);
                EnemyInst(2, (spawnLevel + wvNum), 7);
                yield return new WaitForSeconds(0.4f);
                EnemyInst(2, (spawnLevel + wvNum), 2);
                yield return new WaitForSeconds(0.4f);
                EnemyInst(2, (spawnLevel + wvNum), 6);
                break;

            //wave2
            case 2:
                // i doubles as the point index: eight type 2 enemies from points 0 to 7, 3.2
                // seconds in all.
                for (int i = 0; i < 8; i++)
                {

                    yield return new WaitForSeconds(0.4f);
                    EnemyInst(2, (spawnLevel + wvNum), i);

                }

                break;
            //wave3
            case 3:

                // Three blocks, each of three spawns from a single point, in the order 7, 4, 6: 9
                // enemies over 9 seconds.
                for (int i = 0; i < 3; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(1, (spawnLevel + wvNum), 7);

                }
                for (int i = 0; i < 3; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(1, (spawnLevel + wvNum), 4);

                }
                for (int i = 0; i < 3; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(1, (spawnLevel + wvNum), 6);

                }

                break;
            //wave4
            case 4:
                for (int i = 0; i < 3; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(2, (spawnLevel + wvNum), 1);
                }
                for (int i = 0; i < 3; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(2, (spawnLevel + wvNum), 5);


                }
                for (int i = 0; i < 3; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(2, (spawnLevel + wvNum), 4);


                }

                break;
            //wave5
            case 5:

                // Points 2 to 5, two enemies each, 0.4 seconds apart: 8 enemies over 3.2 seconds.
                for (int i = 2; i < 6; i++)
                {
                    yield return new WaitForSeconds(0.4f);

                    EnemyInst(2, (spawnLevel + wvNum), i);
                    yield return new WaitForSeconds(0.4f);

                    EnemyInst(2, (spawnLevel + wvNum), i);
                }
                break;
            //wave6
            case 6:
                for (int i = 0; i < 4; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(1, (spawnLevel + wvNum), 2);

                }
                for (int i = 0; i < 4; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(1, (spawnLevel + wvNum), 7);

                }

                break;
            //wave7
            case 7:
                // Each pass spawns at 5, 1 and 7, half a second apart, with the middle spawn type
                // 2. Four passes give 12 enemies over 6 seconds at spawnLevel + 12.
                for (int i = 0; i < 4; i++)
                {
                    yield return new WaitForSeconds(0.5f);
                    EnemyInst(1, (spawnLevel + wvNum + 5), 5);
                    yield return new WaitForSeconds(0.5f);
                    EnemyInst(2, (spawnLevel + wvNum + 5), 1);
                    yield return new WaitForSeconds(0.5f);
                    EnemyInst(1, (spawnLevel + wvNum + 5), 7);

                }

                break;
            //wave8
            case 8:

                // Two sweeps over points 0 to 7 at +10 levels: 16 type 2 enemies over 6.4 seconds.
                for (int i = 0; i < 8; i++)
                {
                    yield return new WaitForSeconds(0.4f);

                    EnemyInst(2, (spawnLevel + wvNum + 10), i);
                }
                for (int i = 0; i < 8; i++)
                {
                    yield return new WaitForSeconds(0.4f);

                    EnemyInst(2, (spawnLevel + wvNum + 10), i);
                }
                break;
        }

        isWaveLast = true;
    }



    //各敵スポーン用のコルーチン
    IEnumerator TimeSpawn7(int wvNum)
    {
        // Has only two waves. Wave 1 sends three groups from point 2 with rising levels (+0, +2,
        // +4), separated by pauses of 6 and 10 seconds: 14 enemies over about 30 seconds.
        switch (wvNum)
        {
            case 1:
                for (int i = 0; i < 5; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(1, (spawnLevel + wvNum), 2);
                }

                yield return new WaitForSeconds(6f);
                for (int i = 0; i < 5; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(1, (spawnLevel + wvNum + 2), 2);
                }

                yield return new WaitForSeconds(10f);
                for (int i = 0; i < 4; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(1, (spawnLevel + wvNum + 4), 2);
                }
                break;

            //wave2
            case 2:
                for (int i = 0; i < 2; i++)
                {
                    yield return new WaitForSeconds(1f);

                    // The type 3 enemies at points 0 and 1 get a level 35 below spawnLevel +
                    // wvNum, for example 7 when spawnLevel is 40. The type 1 at point 2 in the
                    // same step keeps the full level.
                    EnemyInst(3, (spawnLevel + wvNum -35), 0);
                    EnemyInst(3, (spawnLevel + wvNum -35), 1);
                    EnemyInst(1, (spawnLevel + wvNum), 2);
                }
                yield return new WaitForSeconds(5f);
                for (int i = 0; i < 3; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(1, (spawnLevel + wvNum+2), 2);
                }
                yield return new WaitForSeconds(5f);
                for (int i = 0; i < 5; i++)
                {
                    // The last group spaces its spawns 2 seconds apart: five enemies over 10
                    // seconds at spawnLevel + 7.
                    yield return new WaitForSeconds(2f);
                    EnemyInst(1, (spawnLevel + wvNum+5), 2);
                }

                break;

        }

        isWaveLast = true;
    }


    //各敵スポーン用のコルーチン
    IEnumerator TimeSpawn8(int wvNum)
    {
        // Uses points 0 to 4. Several waves spawn a volley at all five points in the same frame,
        // with no wait between them.
        switch (wvNum)
        {
            case 1:
                for (int i = 0; i < 5; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(1, (spawnLevel + wvNum), i);
                }
                for (int i = 0; i < 5; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(1, (spawnLevel + wvNum), i);
                }

                break;

            //wave2
            case 2:
                // There is a wait before each volley but none inside it: 3 volleys of 5, 15
                // enemies in about 3 seconds.
                yield return new WaitForSeconds(1f);
                for (int i = 0; i < 5; i++)
                {
                    EnemyInst(1, (spawnLevel + wvNum), i);
                }
                yield return new WaitForSeconds(1f);
                for (int i = 0; i < 5; i++)
                {
                    EnemyInst(1, (spawnLevel + wvNum), i);

                }
                yield return new WaitForSeconds(1f);

                for (int i = 0; i < 5; i++)
                {
                    EnemyInst(1, (spawnLevel + wvNum), i);

                }
                break;
            //wave3
            case 3:
                yield return new WaitForSeconds(1f);

                for (int i = 0; i < 5; i++)
                {
                    EnemyInst(2, (spawnLevel + wvNum), i);
                }

                yield return new WaitForSeconds(1f);

                for (int i = 0; i < 5; i++)
                {
                    EnemyInst(1, (spawnLevel + wvNum), i);

                }

                break;
            //wave4
            case 4:
                // Four identical sweeps over points 0 to 4, one enemy per second: 20 enemies over
                // 20 seconds.
                for (int i = 0; i < 5; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(1, (spawnLevel + wvNum), i);

                }
                for (int i = 0; i < 5; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(1, (spawnLevel + wvNum), i);

                }
                for (int i = 0; i < 5; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(1, (spawnLevel + wvNum), i);

                }
                for (int i = 0; i < 5; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(1, (spawnLevel + wvNum), i);

                }

                break;
            //wave5
            case 5:

                for (int i = 0; i < 5; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(1, (spawnLevel + wvNum), i);
                }
                for (int i = 0; i < 5; i++)
                {
                    yield return new WaitForSeconds(1f);

                    // The second sweep switches to type 3 at the same level as the first.
                    EnemyInst(3, (spawnLevel + wvNum), i);
                }

                break;
            //wave6
            case 6:
                // Mixes types 2, 1 and 3 in three volleys half a second apart, all at spawnLevel +
                // 9.
                yield return new WaitForSeconds(1f);

                for (int i = 0; i < 5; i++)
                {
                    EnemyInst(2, (spawnLevel + wvNum + 3), i);
                }
                yield return new WaitForSeconds(0.5f);

                for (int i = 0; i < 5; i++)
                {
                    EnemyInst(1, (spawnLevel + wvNum + 3), i);
                }
                yield return new WaitForSeconds(0.5f);

                for (int i = 0; i < 5; i++)
                {
                    EnemyInst(3, (spawnLevel + wvNum + 3), i);
                }

                break;
            //wave7
            case 7:

                // Six volleys of five at spawnLevel + 13: 30 enemies in about 3.5 seconds.
                yield return new WaitForSeconds(1f);

                for (int i = 0; i < 5; i++)
                {
                    EnemyInst(2, (spawnLevel + wvNum + 6), i);
                }

                yield return new WaitForSeconds(0.5f);

                for (int i = 0; i < 5; i++)
                {
                    EnemyInst(2, (spawnLevel + wvNum + 6), i);
                }

                yield return new WaitForSeconds(0.5f);

                for (int i = 0; i < 5; i++)
                {
                    EnemyInst(1, (spawnLevel + wvNum + 6), i);
                }
                yield return new WaitForSeconds(0.5f);


                for (int i = 0; i < 5; i++)
                {
                    EnemyInst(1, (spawnLevel + wvNum + 6), i);
                }
                yield return new WaitForSeconds(0.5f);

                for (int i = 0; i < 5; i++)
                {
                    EnemyInst(1, (spawnLevel + wvNum + 6), i);
                }
                yield return new WaitForSeconds(0.5f);

                for (int i = 0; i < 5; i++)
                {
                    EnemyInst(3, (spawnLevel + wvNum + 6), i);
                }

                break;

        }

        isWaveLast = true;
    }




    //各敵スポーン用のコルーチン
    IEnumerator TimeSpawn9(int wvNum)
    {
        // Uses points 0 to 7. Each wave's levels are spawnLevel + wave number, with no extra
        // offset.
        switch (wvNum)
        {

            //wave1
            case 1:

                // Three volleys at points 0 to 5, one second apart: 18 enemies.
                for (int j = 0; j < 3; j++)
                {
                    yield return new WaitForSeconds(1f);

                    for (int i = 0; i < 6; i++)
                    {
                        EnemyInst(1, (spawnLevel + wvNum), i);
                    }
                }


                break;

            //wave2
            case 2:

                for (int j = 0; j < 2; j++)
                {
                    yield return new WaitForSeconds(1f);

                    for (int i = 0; i < 6; i++)
                    {
                        EnemyInst(1, (spawnLevel + wvNum), i);
                    }
                }
                // After two volleys of six, a 2-second pause, then three pairs at points 6 and 7:
                // 18 enemies in all.
                yield return new WaitForSeconds(2f);

                for (int i = 0; i < 3; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(1, (spawnLevel + wvNum), 6);
                    EnemyInst(1, (spawnLevel + wvNum), 7);

                }

                break;
            //wave3
            case 3:
                for (int j = 0; j < 4; j++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(1, (spawnLevel + wvNum), 6);
                    EnemyInst(1, (spawnLevel + wvNum), 7);
                }

                // Wave 3 has three groups: pairs at 6 and 7; then, after 6 seconds, type 2 groups
                // of four at 2, 6, 3 and 7; then rows at points 0 to 5. That makes 8 + 16 + 24 =
                // 48 enemies.
                yield return new WaitForSeconds(6f);
                for (int j = 0; j < 4; j++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(2, (spawnLevel + wvNum), 2);
                    EnemyInst(2, (spawnLevel + wvNum), 6);
                    EnemyInst(2, (spawnLevel + wvNum), 3);
                    EnemyInst(2, (spawnLevel + wvNum), 7);
                }
                yield return new WaitForSeconds(1f);
                for (int j = 0; j < 4; j++)
                {
                    yield return new WaitForSeconds(1f);


                    EnemyInst(1, (spawnLevel + wvNum), 0);
                    EnemyInst(1, (spawnLevel + wvNum), 1);
                    EnemyInst(1, (spawnLevel + wvNum), 2);
                    EnemyInst(1, (spawnLevel + wvNum), 3);
                    EnemyInst(1, (spawnLevel + wvNum), 4);
                    EnemyInst(1, (spawnLevel + wvNum), 5);
                }


                break;
        }




        isWaveLast = true;
    }



    //各敵スポーン用のコルーチン
    IEnumerator TimeSpawn10(int wvNum)
    {
        // Every wave uses only point 0, and type 5 appears here besides types 1 and 2.
        switch (wvNum)
        {
            //wave1
            case 1:   
                for (int i = 0; i < 3; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(1, (spawnLevel + wvNum), 0);
                }


                yield return new WaitForSeconds(5f);


                for (int i = 0; i < 5; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(1, (spawnLevel + wvNum), 0);
                }

                break;
            //wave2
            case 2:
                // Ten type 2 enemies, half a second apart: 5 seconds in all.
                for (int i = 0; i < 10; i++)
                {
                    yield return new WaitForSeconds(0.5f);

                    EnemyInst(2, (spawnLevel + wvNum), 0);

                }

                break;
            //wave3
            case 3:
                for (int i = 0; i < 3; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(5, (spawnLevel + wvNum), 0);

                }
                yield return new WaitForSeconds(2f);

                for (int i = 0; i < 5; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(5, (spawnLevel + wvNum), 0);

                }


                break;
            //wave4
            case 4:
                // Each cycle takes 1 + 1 + 3 = 5 seconds and spawns a type 5 and then a type 1.
                // That gives 12 enemies over 30 seconds, and the wave ends on a wait rather than a
                // spawn.
                for (int i = 0; i < 6; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(5, (spawnLevel + wvNum), 0);
                    yield return new WaitForSeconds(1f);
                    EnemyInst(1, (spawnLevel + wvNum), 0);
                    yield return new WaitForSeconds(3f);

                }
                break;
            //wave5
            case 5:

                for (int i = 0; i < 6; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(2, (spawnLevel + wvNum), 0);
                }
                // Two groups of six type 2 enemies with a 4-second pause between them.
                yield return new WaitForSeconds(4f);
                for (int i = 0; i < 6; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(2, (spawnLevel + wvNum), 0);
                }
                break;
            //wave6
            case 6:

                for (int i = 0; i < 6; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(5, (spawnLevel + wvNum + 5), 0);
                }
                yield return new WaitForSeconds(2f);
                for (int i = 0; i < 6; i++)
                {
                    yield return new WaitForSeconds(1f);

                    // The second group gets +10 instead of +5, for example 1 + 6 + 10 = 17 with a
                    // spawnLevel of 1.
                    EnemyInst(5, (spawnLevel + wvNum + 10), 0);
                }
                break;

        }

        isWaveLast = true;
        // Wave 4 ends with a wait, so its enemies may all be gone already: count the wave as
        // cleared now, as no later count change would.
        EnemyCount(0);
    }



    //各敵スポーン用のコルーチン
    IEnumerator TimeSpawn11(int wvNum)
    {
        // Uses points 0 to 10, so it needs all 11 children. It is the only pattern that uses
        // points 9 and 10, the ones stages 2 and 4 deactivate.
        switch (wvNum)
        {
            //wave1
            case 1:
                yield return new WaitForSeconds(1f);

                // A single 1-second wait, then 9 enemies at points 0 to 8 in the same frame.
                for (int i = 0; i < 9; i++)
                {
                    EnemyInst(1, (spawnLevel + wvNum), i);
                }


                break;
            //wave2
            case 2:
                for (int i = 0; i < 2; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(1, (spawnLevel + wvNum), 0);
                    EnemyInst(1, (spawnLevel + wvNum), 2);
                    EnemyInst(1, (spawnLevel + wvNum), 4);
                    EnemyInst(1, (spawnLevel + wvNum), 6);
                    EnemyInst(1, (spawnLevel + wvNum), 8);

                }

                break;
            //wave3
            case 3:

                for (int i = 1; i < 8; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(1, (spawnLevel + wvNum + 3), i);

                }
                for (int i = 1; i < 8; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(1, (spawnLevel + wvNum + 3), i);

                }

                // After the two sweeps over points 1 to 7 at +3, three enemies come from point 9
                // and, after a 3-second pause, three from point 10, both at the base level: 20 in
                // all.
                yield return new WaitForSeconds(1f);
                for (int i = 0; i < 3; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(1, (spawnLevel + wvNum), 9);


                }
                yield return new WaitForSeconds(3f);

                for (int i = 0; i < 3; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(1, (spawnLevel + wvNum), 10);


                }
                break;
            //wave4
            case 4:
                // Pairs from points 9 and 10 each second for nine seconds: 18 enemies at
                // spawnLevel + 9.
                for (int i = 0; i < 9; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(1, (spawnLevel + wvNum + 5), 9);
                    EnemyInst(1, (spawnLevel + wvNum + 5), 10);


                }


                break;
            //wave5
            case 5:
                for (int i = 0; i < 4; i++)
                {
                    yield return new WaitForSeconds(1f);
                    // Points 2 to 6 fire together four times: 20 enemies.
                    EnemyInst(1, (spawnLevel + wvNum), 2);
                    EnemyInst(1, (spawnLevel + wvNum), 3);
                    EnemyInst(1, (spawnLevel + wvNum), 4);
                    EnemyInst(1, (spawnLevel + wvNum), 5);
                    EnemyInst(1, (spawnLevel + wvNum), 6);


                }


                break;
            //wave6
            case 6:

                // This loop runs once. Inside it, spawns fan out from point 4 to 3 and 5, 2 and 6,
                // 1 and 7, then 0 and 8, a second apart: 9 type 4 enemies.
                for (int i = 0; i < 1; i++)
                {
                    yield return new WaitForSeconds(1f);

                    EnemyInst(4, (spawnLevel + wvNum), 4);
                    yield return new WaitForSeconds(1f);

                    EnemyInst(4, (spawnLevel + wvNum), 3);
                    EnemyInst(4, (spawnLevel + wvNum), 5);
                    yield return new WaitForSeconds(1f);

                    EnemyInst(4, (spawnLevel + wvNum), 2);
                    EnemyInst(4, (spawnLevel + wvNum), 6);
                    yield return new WaitForSeconds(1f);

                    EnemyInst(4, (spawnLevel + wvNum), 1);
                    EnemyInst(4, (spawnLevel + wvNum), 7);
                    yield return new WaitForSeconds(1f);

                    EnemyInst(4, (spawnLevel + wvNum), 0);
                    EnemyInst(4, (spawnLevel + wvNum), 8);
                }
                // Repeats the same fan three times with type 1 at spawnLevel + 11, adding 27
                // enemies.
                for (int i = 0; i < 3; i++)
                {
                    yield return new WaitForSeconds(1f);
                    EnemyInst(1, (spawnLevel + wvNum + 5), 4);
                    yield return new WaitForSeconds(1f);

                    EnemyInst(1, (spawnLevel + wvNum + 5), 3);
                    EnemyInst(1, (spawnLevel + wvNum + 5), 5);
                    yield return new WaitForSeconds(1f);

                    EnemyInst(1, (spawnLevel + wvNum + 5), 2);
                    EnemyInst(1, (spawnLevel + wvNum + 5), 6);
                    yield return new WaitForSeconds(1f);

                    EnemyInst(1, (spawnLevel + wvNum + 5), 1);
                    EnemyInst(1, (spawnLevel + wvNum + 5), 7);
                    yield return new WaitForSeconds(1f);

                    EnemyInst(1, (spawnLevel + wvNum + 5), 0);
                    EnemyInst(1, (spawnLevel + wvNum + 5), 8);
                }

                break;


        }

        isWaveLast = true;
    }


    #endregion


    //ゲーム開始前のカウント
    IEnumerator StartCount()
    {
        // The Number label keeps whatever text it already had for the first second, then shows 4,
        // 3, 2 and 1 a second apart. GameStart is called only here, one second after 1 is shown,
        // so the first wave always waits for the full countdown.
        countUI.SetActive(true);
        yield return new WaitForSeconds(1f);
        this.countText.text = "4";

        yield return new WaitForSeconds(1f);
        countText.text = "3";

        yield return new WaitForSeconds(1f);
        countText.text = "2";

        yield return new WaitForSeconds(1f);
        countText.text = "1";

        yield return new WaitForSeconds(1f);

        countUI.SetActive(false);
        GameStart();
    }

}
