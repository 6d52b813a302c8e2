/*
 * Drives one enemy in a tower-defense scene, from spawn to death or to reaching the goal. Start
 * reads the selected difficulty and the public type and level, then sets the mesh, the
 * NavMeshAgent and collider sizes, attack power, coin reward and paralysis resistance, and creates
 * the HP bar and hit particles. Each frame Update moves the HP bar, ticks the four status
 * ailments, attacks the towers in the target buffer and times out hit particles. Other objects
 * call EnemyDamaged, the ailment setters and the trigger relays, so type, level, passID and the
 * effect prefabs must be assigned before Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemySystem : MonoBehaviour {

    //system
    NavMeshAgent agent;

    GameObject points;      //ポイント達を格納したオブジェクト
    Transform point1;       //早い階層からの道順移動1番目

    Transform enemyTrans;   //敵の位置
    CapsuleCollider eneCapsule;
    [HideInInspector]
    public int nextPassNum;

    /*system（UI系）*/
    Transform worldCanvasTrans; //ワールドキャンバスの場所を取るもの
    RectTransform worldCanvas;  //キャンバスの大きさをとるもの

    /// <summary>
    /// Child "EnemyInfo" of the world canvas, which becomes the parent of the HP bar.
    /// </summary>
    Transform worldEnemyCanvasTrans;
    Transform hpBarTrans;   //HPバーの場所を取るもの
    RectTransform hpBar;    //HPバーの大きさを取るもの

    GameObject enemyMesh;
    GameObject enemyMeshPre;   //敵のメッシュを取ってくるのに使用
    Animator enemyAnim;


    //sysCam
    [HideInInspector]
    public GameObject hpBarPre;    //プレハブを使用してHPバーを作成するため
    Transform redBar;   //hpBarの赤い部分を取ってくる
    [HideInInspector]
    public int passID;       //敵の進行経路番号
    /// <summary>
    /// Holds the selected difficulty after Start remaps it (0→1, 3→4). It scales attack and
    /// paralysis resistance, and SetParameters remaps it again for HP.
    /// </summary>
    float difficulty;    //難易度システム
    /// <summary>
    /// Extra height added to the HP bar's offset in UIControl so it clears taller meshes.
    /// </summary>
    float eneTypeHeight;

    /*attack*/
    GameObject[] attackTarget;
    /// <summary>
    /// Next slot of the ten-slot target buffer to write. It wraps to 0, so an eleventh tower
    /// overwrites the oldest entry.
    /// </summary>
    int targetNum = 0;
    /// <summary>
    /// Nullable so DeleteNumber can clear a slot. A cleared slot no longer matches its tower's
    /// instance ID, and Attack then skips it.
    /// </summary>
    int?[] targetID;
    TowerSystem twrSys;
    /// <summary>
    /// Seconds since the last attack tick. Attack resets it after each pass over the buffer.
    /// </summary>
    float time = 0;
    float walkSpeed;
    float atkSpeed;

    /*coins*/
    int pocket;
    /// <summary>
    /// Coin reward before the wealth multiplier, set per type in Start.
    /// </summary>
    float pocketBase;
    BoxCollider atkBox;
    [HideInInspector]
    public GameObject moneyEff;
    /// <summary>
    /// Euler(270,0,0), the rotation used for the coin, ailment and money effects.
    /// </summary>
    Quaternion quaRot;

    /*enemy type parameter*/
    [HideInInspector]
    public int type = 1;               //敵のタイプ
    [HideInInspector]
    public int level = 1;              //敵のレベル

    /// <summary>
    /// maxHp and hp are replaced in Start by SetParameters and by hp = maxHp, so these initial
    /// values are never used in play.
    /// </summary>
    float maxHp = 100;                  //敵の体力初期設定
    float hp = 100;                     //敵の体力初期設定
    float orcMaxHp = 60;                //敵の体力初期設定
    float goblinMaxHp = 20;             //敵の体力初期設定
    float entMaxHp = 300;               //敵の体力初期設定
    float skullMaxHp = 120;             //敵の体力初期設定
    float shieldMaxHp = 180;            //敵の体力初期設定
    float eneAtk = 10f;                 //敵の攻撃力初期設定

    float timeInterval = 1f;             //ダメージを与える間隔

    /*status aliment*/
    bool isDaed = false;
    bool isBurn;
    bool isPoison;
    bool isParalysis;
    bool isWealth;
    float fTimeBurn;
    float fTimePoison;
    float fTimeParalysis;
    float fTimeWealth;
    float burnDamage;
    float poisonDamage;
    float wealthDamage;
    /// <summary>
    /// Threshold that paralysisAccumulation must exceed before a paralysis attack takes effect.
    /// </summary>
    float paralysisResistance;         //状態異常耐性
    float paralysisAccumulation;
    
    [HideInInspector]
    public GameObject appHitEff1;
    [HideInInspector]
    public GameObject appHitEff2;
    [HideInInspector]
    public GameObject appBurnEff;
    [HideInInspector]
    public GameObject appPoisonEff;
    [HideInInspector]
    public GameObject appParalyEff;
    [HideInInspector]
    public GameObject appWealthEff;
    [HideInInspector]
    public GameObject getCoinEff;
    GameObject appBurnObj;
    GameObject appPoisonObj;
    GameObject appParalyObj;
    GameObject appWealthObj;
    /// <summary>
    /// Coin multiplier chosen by difficulty: 1 for easy and normal, 5 for hard, 12 for extreme.
    /// </summary>
    float fDiffcoins;

    //ヒットエフェクト
    GameObject ParObj1;
    GameObject ParObj2;
    ParticleSystem ParSys1;
    ParticleSystem ParSys2;
    /// <summary>
    /// Seconds left before HitEffControl stops each hit particle system. HitEff and HitEff2 set
    /// them to 0.2.
    /// </summary>
    float hitTime1;
    float hitTime2;
    //サウンド
    AudioSource aAudioSource;
    AudioClip aAudioClip;
    //sys
    [HideInInspector]
    public GameSystem gameSys;
    [HideInInspector]
    public SpawnSystem SpawnSys;


    // Use this for initialization
    void Start () {
        /*system*/
        agent = GetComponent<NavMeshAgent>();

        points = GameObject.Find("Points");
        // passID must be set before Start because it picks the child "FirstPassID" + passID under
        // the "Points" object.
        point1 = points.transform.FindChild("FirstPassID" + passID);

        agent.SetDestination(point1.position);  //Points1番目の位置に移動
        enemyTrans = this.transform;
        eneCapsule = enemyTrans.GetComponent<CapsuleCollider>();

        /*sys Cam*/
        attackTarget = new GameObject[10];
        // Both arrays have ten slots to match the loops in Attack and DeleteNumber.
        targetID = new int?[10];

        Transform tran = this.transform.FindChild("AttackTriggerObj");
        atkBox = tran.GetComponent<BoxCollider>(); 

        quaRot = Quaternion.Euler(90+180, 0, 0);

        /*difficult system*/

        difficulty = SelectSceneSystem.difficultyNum;
        // Easy is raised to 1 so it does not zero out the multiplications below. Extreme becomes
        // 4. Normal and hard keep their value.
        if (difficulty == 0f)//easy
        {
            difficulty = 1f;
            fDiffcoins = 1f;
        }
        else if (difficulty == 1f)//normal
        {
            fDiffcoins = 1f;
        }
        else if (difficulty == 2f)//hard
        {
            fDiffcoins = 5f;
        }
        else if (difficulty == 3f)//extreme
        {
            difficulty = 4f;
            fDiffcoins = 12f;
        }

        /*hitEff*/
        ParObj1 = Instantiate(appHitEff1, transform.position, Quaternion.identity) as GameObject;
        ParObj1.transform.parent = transform;
        ParSys1 = ParObj1.GetComponent<ParticleSystem>();
        ParSys1.Stop();

        ParObj2 = Instantiate(appHitEff2, transform.position, Quaternion.identity) as GameObject;
        ParObj2.transform.parent = transform;
        ParSys2 = ParObj2.GetComponent<ParticleSystem>();
        ParSys2.Stop();

        
        /*enemyMesh*/
        float meshHeight = 0;
        float meshVerticalPos = 0;
        // Each case sets the mesh, agent and capsule sizes, speeds, reward, attack, attack box,
        // resistance and death sound. Unknown types fall back to orc values with a smaller radius
        // and slower attack animation.
        switch (type)
        {
            case 1://Orc
                enemyMeshPre = Resources.Load("Enemy/OrcMesh") as GameObject;
                meshHeight = -1f;
                meshVerticalPos = 0.6f;
                eneTypeHeight = 0;
                agent.radius = 1f;
                eneCapsule.radius = 1f;
                agent.speed = 2f;
                atkSpeed = 2.0f;
                agent.height = 2.5f;
                eneCapsule.height = 3f;
                // level/4 is integer division, so levels 1–3 add nothing. For example, an orc at
                // level 5 on hard gets (1+1)*5 = 10 coins.
                pocketBase = (1+level/4)*fDiffcoins;
                eneAtk = 10f * difficulty;
                atkBox.size = new Vector3(2.5f, 0.2f, 2.5f);
                atkBox.center = new Vector3(0, 0, 0.5f);

                // For example, a level 2 orc on hard needs accumulated paralysis above 100*2*2 =
                // 400.
                paralysisResistance = 100f * level * difficulty;

                aAudioClip = Resources.Load("Sound/Enemy/MONSTER_Effort_01_Crop_02_mono") as AudioClip;



                break;
            case 2://Goblin
                enemyMeshPre = Resources.Load("Enemy/GoblinMesh") as GameObject;
                meshHeight = -1.25f;
                meshVerticalPos = 0.2f;
                eneTypeHeight = -0.6f;
                agent.radius = 0.5f;
                eneCapsule.radius = 0.5f;
                agent.speed = 4f;
                atkSpeed = 2.0f;
                agent.height = 2f;
                eneCapsule.height = 1.8f;
                // With a base of 0, a goblin below level 4 gives 0 coins on any difficulty.
                pocketBase = (0 + level/4) * fDiffcoins;
                eneAtk = 5f * difficulty;
                atkBox.size = new Vector3(2.5f, 0.2f, 2.5f);
                atkBox.center = new Vector3(0, 0, 1.0f);

                paralysisResistance = 40f * level * difficulty;

                aAudioClip = Resources.Load("Sound/Enemy/MONSTER_Deep_Hurt_Subtle_mono") as AudioClip;

                break;
            case 3://Ent
                enemyMeshPre = Resources.Load("Enemy/EntMesh") as GameObject;
                meshHeight = -1f;
                meshVerticalPos = 0f;
                eneTypeHeight = 1.6f;
                agent.radius = 1.6f;
                eneCapsule.radius = 1.6f;
                agent.speed = 1f;
                atkSpeed = 1.0f;
                agent.height = 4f;
                eneCapsule.height = 6.5f;
                pocketBase = (4 + level/4)*fDiffcoins;
                eneAtk = 30f * difficulty;
                atkBox.size = new Vector3(4.5f, 0.2f, 3.5f);
                atkBox.center = new Vector3(0, 0, 1.5f);

                paralysisResistance = 500f * level * difficulty;

                aAudioClip = Resources.Load("Sound/Enemy/MONSTER_Growl_Medium_08_mono") as AudioClip;



                break;
            case 4://Skull
                enemyMeshPre = Resources.Load("Enemy/SkullMesh") as GameObject;
                meshHeight = -1.25f;
                meshVerticalPos = 0f;
                eneTypeHeight = 0f;
                agent.radius = 0.8f;
                eneCapsule.radius = 0.8f;
                agent.speed = 3f;
                atkSpeed = 1.5f;
                agent.height = 2.5f;
                eneCapsule.height = 3.2f;
                pocketBase = (3 + level/4) * fDiffcoins;
                eneAtk = 15f * difficulty;
                atkBox.size = new Vector3(2.5f, 0.2f, 2.5f);
                atkBox.center = new Vector3(0, 0, 0.5f);

                paralysisResistance = 200f * level * difficulty;

                aAudioClip = Resources.Load("Sound/Enemy/MONSTER_Breath_04_Fast_mono") as AudioClip;



                break;
            case 5://Shield
                enemyMeshPre = Resources.Load("Enemy/ShieldMesh") as GameObject;
                meshHeight = -2.2f;
                meshVerticalPos = -0.5f;
                eneTypeHeight = 0.8f;
                agent.radius = 0.5f;
                eneCapsule.radius = 0.5f;
                agent.speed = 2f;
                atkSpeed = 1f;
                agent.height = 4.2f;
                eneCapsule.height = 6.5f;
                pocketBase = (3 + level / 4) * fDiffcoins;
                eneAtk = 10f * difficulty;
                atkBox.size = new Vector3(2.5f, 0.2f, 2.5f);
                atkBox.center = new Vector3(0, 0, 0.5f);

                paralysisResistance = 400f * level * difficulty;

                aAudioClip = Resources.Load("Sound/Enemy/MONSTER_Hurt_mono") as AudioClip;



                break;
            default:
                enemyMeshPre = Resources.Load("Enemy/OrcMesh") as GameObject;
                meshHeight = -1f;
                meshVerticalPos = 0.6f;
                eneTypeHeight = 0;
                agent.radius = 0.5f;
                eneCapsule.radius = 0.5f;
                agent.speed = 2f;
                atkSpeed = 1f;
                agent.height = 2.5f;
                eneCapsule.height = 3f;
                pocketBase = (1 + level / 4) * fDiffcoins;
                eneAtk = 10f * difficulty;
                atkBox.size = new Vector3(2.5f, 0.2f, 2.5f);
                atkBox.center = new Vector3(0, 0, 0.5f);
                paralysisResistance = 100f * level * difficulty;

                aAudioClip = Resources.Load("Sound/Enemy/MONSTER_Effort_01_Crop_02_mono") as AudioClip;


                break;
        }
        // The mesh is offset down by meshHeight and forward by meshVerticalPos so the model lines
        // up with the agent and capsule.
        Vector3 vec3 = new Vector3(enemyTrans.position.x, enemyTrans.position.y + meshHeight, enemyTrans.position.z+meshVerticalPos);
        enemyMesh = Instantiate(enemyMeshPre, vec3, Quaternion.identity) as GameObject;
        enemyMesh.transform.parent = enemyTrans;

        enemyAnim = enemyMesh.GetComponent<Animator>();
        
        /*enemyParam*/
        walkSpeed = agent.speed;
        // For non-shield types the walk animation plays at the movement speed, so faster enemies
        // animate faster.
        if (type != 5)
        {
            enemyAnim.speed = walkSpeed;
        }
        else
        {
            enemyAnim.speed = 1.0f;
        }


        // SetParameters needs the remapped difficulty and the type, so it must run after both are
        // set. hp is then filled to the new maximum.
        SetParameters();
        hp = maxHp;//体力は最大体力で固定
        pocket = (int)pocketBase;


        //sysCam
        worldCanvasTrans = GameObject.Find("WorldCanvas").transform;
        worldCanvas = worldCanvasTrans.GetComponent<RectTransform>();
        worldEnemyCanvasTrans = worldCanvasTrans.FindChild("EnemyInfo");
        // Without hpBarPre no bar is created, and UIControl skips its update because hpBar stays
        // null.
        if (hpBarPre != null)
        {
            GameObject HpBar_ = Instantiate(hpBarPre, Vector3.zero, Quaternion.identity) as GameObject;
            hpBarTrans = HpBar_.transform;
            hpBarTrans.SetParent(worldEnemyCanvasTrans);
            hpBar = hpBarTrans.GetComponent<RectTransform>();
            redBar = hpBarTrans.FindChild("RedBar");
        }


    }

    // Update is called once per frame
    void Update()
    {
        UIControl();
        StatusAilment();
        Attack();
        HitEffControl();
    }

    void UIControl()//HPバーを敵に追従させる
    {
        if (worldCanvas != null && hpBar != null)
        {
            // Keeps the bar 1 unit to the right of the enemy and 2 + eneTypeHeight units above it.
            Vector3 HpBarPos = new Vector3(enemyTrans.position.x + 1.0f, enemyTrans.position.y + 2 + eneTypeHeight, enemyTrans.position.z);
            hpBar.position = HpBarPos;
        }
    }

    void Attack()
    {
        // Attacks run in ticks once time passes timeInterval (1 s). Between ticks num stays 0, so
        // the walk animation is not restored.
        time += Time.deltaTime;
        int num = 0;
        if (time > timeInterval)
        {
            for (int i = 0; i < 10; i++)
            {
                // On a tick, each slot counts as empty if it holds no object or if its ID was
                // cleared by DeleteNumber. Every matching tower takes eneAtk through the
                // "DamegeTower" message.
                if (attackTarget[i] != null)
                {
                    if (attackTarget[i].GetInstanceID() == targetID[i])
                    {
                        Debug.Log("Attack");
                        enemyAnim.speed = atkSpeed;
                        enemyAnim.SetInteger("Action", 3);
                        attackTarget[i].SendMessage("DamegeTower", eneAtk);
                    }
                    else { num++; }
                }
                else { num++; }
            }
            time = 0;
        }

        // All ten slots were empty on this tick, so the animation returns to walking (Action 0) at
        // walk speed, or at 1 for shields.
        if (num >= 10)
        {
            enemyAnim.speed = (type != 5) ? walkSpeed : 1.0f;
            enemyAnim.SetInteger("Action", 0);
        }
    }

    public void NavSetDestination(Vector3 vec3)
    {
        agent.SetDestination(vec3);
    }

    public void SetNestPassNum(int num)
    {
        nextPassNum = num;
    }
    /// <summary>
    /// Used for direct hits and by burn and poison each frame. The red bar's x scale tracks the HP
    /// ratio, for example 50/200 gives 0.25.
    /// </summary>
    public void EnemyDamaged(float dm)
    {
        hp = hp - dm;

        float now = hp / maxHp;
        redBar.localScale = new Vector3(1.0f * now, 1f, 1f);

        // HP is clamped at 0 before EnemyDead. Later damage in the same frame reaches EnemyDead
        // again and returns at the isDaed guard.
        if (hp <= 0)
        {
            hp = 0;
            EnemyDead();
        }
    }
    void EnemyDead()
    {
        if (isDaed)
        {
            return;
        }
        isDaed = true;
        // Action 1 plays the death animation at normal speed.
        enemyAnim.SetInteger("Action", 1);
        enemyAnim.speed = 1.0f;

        // The agent and capsule are disabled. The mesh and hit particles are detached so they
        // outlive this object: the mesh lasts 3.5 s for the death animation and sound, and the
        // particles 0.4 s.
        agent.enabled = false;
        eneCapsule.enabled = false;
        enemyMesh.transform.parent = null;
        ParObj1.transform.parent = null;
        ParObj2.transform.parent = null;



        // The death sound plays from the mesh's AudioSource because this object is destroyed at
        // the end of the frame.
        aAudioSource = enemyMesh.GetComponent<AudioSource>();
        aAudioSource.clip = aAudioClip;
        aAudioSource.Play();

        // The payout uses the current pocket, so killing an enemy under wealth pays the multiplied
        // amount.
        gameSys.IncreaseCoins(pocket);

        Object moneyEffect =  Object.Instantiate(moneyEff, this.gameObject.transform.position, quaRot);
        // A "+N" coin label is spawned at the HP bar on the world canvas and removed after 2 s.
        GameObject getCoinEffObj = Instantiate(getCoinEff, hpBarTrans.position, quaRot) as GameObject;
        getCoinEffObj.transform.SetParent(worldCanvasTrans);
        Text text = getCoinEffObj.transform.FindChild("image/text").GetComponent<Text>();
        text.text = "+" + pocket;



        Destroy(moneyEffect, 5);
        Destroy(getCoinEffObj, 2);

        Destroy(this.gameObject, 0f);//自分
        Destroy(enemyMesh, 3.5f);//メッシュ
        Destroy(hpBarTrans.gameObject,0);//HPバー
        Destroy(ParObj1, 0.4f);//ひっと
        Destroy(ParObj2, 0.4f);//ひっと
        // Tells the spawner that one fewer enemy is alive. Ailment effects are stopped and
        // destroyed after 5 s.
        SpawnSys.EnemyCount(-1);
        AppAilmentVanish();
    }

    /// <summary>
    /// Removes the enemy at the goal without paying coins, playing a death animation or calling
    /// SpawnSys.EnemyCount.
    /// </summary>
    public void GoalVanish()
    {
        Destroy(this.gameObject, 0f);
        Destroy(hpBarTrans.gameObject, 0);//HPバー
        AppAilmentVanish();
    }
    /// <summary>
    /// Records a "Tower" collider in the next buffer slot along with its instance ID, which Attack
    /// checks on each tick.
    /// </summary>
    public void OnTrigEnt(Collider collider)
    {
        if (collider.transform.tag == "Tower")
        {
            attackTarget[targetNum] = collider.gameObject;
            targetID[targetNum] = collider.gameObject.GetInstanceID();
            targetNum++;
            if (targetNum >= 10)
            {
                targetNum = 0;
            }
        }
    }
    /// <summary>
    /// Clears the ID of a tower that left, so Attack treats that slot as empty even though the
    /// object reference remains.
    /// </summary>
    public void OnTrigExt(Collider collider)
    {
        if (collider.transform.tag == "Tower")
        {
            DeleteNumber(collider.gameObject.GetInstanceID());
        }
    }

    /// <summary>
    /// HP uses a separate difficulty scale: hard becomes 4 and extreme 10. For example, a level 2
    /// orc on hard has (60 + 60/10*2)*4 = 288 HP.
    /// </summary>
    void SetParameters()//パラメータをタイプに則り設定
    {
        float diff = difficulty;
        if (difficulty == 2f)
        {
            diff = 4f;
        }
        else if (difficulty == 4f)
        {
            diff = 10f;
        }

        switch (type)
        {
            case 1:
                maxHp = (orcMaxHp + orcMaxHp / 10 * level)*diff;
                break;
            case 2:
                maxHp = (goblinMaxHp + goblinMaxHp / 10 * level) * diff;
                break;
            case 3:
                maxHp = (entMaxHp + entMaxHp / 10 * level) * diff;
                break;
            case 4:
                maxHp = (skullMaxHp + skullMaxHp / 10 * level) * diff;
                break;
            case 5:
                maxHp = (shieldMaxHp + shieldMaxHp / 10 * level) * diff;
                break;
            default:
                maxHp = (orcMaxHp + orcMaxHp / 10 * level) * diff;
                Debug.LogWarning("default enemy");
                break;
        }
    }
    /// <summary>
    /// Clears only the first slot whose ID matches.
    /// </summary>
    void DeleteNumber(int num)
    {
        for (int i = 0;i < 10; i++)
        {
            if (targetID[i] == num)
            {
                targetID[i] = null;
                return;
            }
        }
    }

    /// <summary>
    /// Burn, poison and wealth always apply and reset their timers to 5, 10 and 10 s. Paralysis
    /// applies only after enough build-up from Setparalysis. Each effect object is created once and
    /// reused while it exists.
    /// </summary>
    public void AppAilmentAttacks(int ailType)
    {
        switch (ailType)
        {
            case 1://burn
                isBurn = true;
                if (appBurnObj == null)
                {
                    appBurnObj = Instantiate(appBurnEff, enemyTrans.position, quaRot) as GameObject;
                    appBurnObj.transform.parent = enemyTrans;
                }
                fTimeBurn = 5;
                break;
            case 2://poison
                isPoison = true;
                if (appPoisonObj == null)
                {
                    appPoisonObj = Instantiate(appPoisonEff, enemyTrans.position, quaRot) as GameObject;
                    appPoisonObj.transform.parent = enemyTrans;
                }
                fTimePoison = 10;
                break;
            case 3://paralysis
                if (paralysisAccumulation > paralysisResistance)
                {
                    isParalysis = true;
                    if (appParalyObj == null)
                    {
                        appParalyObj = Instantiate(appParalyEff, enemyTrans.position, quaRot) as GameObject;
                        appParalyObj.transform.parent = enemyTrans;
                    }
                    fTimeParalysis = 5f;
                }
                break;
            case 4://wealth
                isWealth = true;
                if (appWealthObj == null)
                {
                    appWealthObj = Instantiate(appWealthEff, enemyTrans.position, quaRot) as GameObject;
                    appWealthObj.transform.parent = enemyTrans;
                }
                fTimeWealth = 10;
                break;
            default:
                Debug.Log("default AppAilmentAttacks");
                break;
        }
    }
    /// <summary>
    /// Stops all four ailment particles and lets them fade for 5 s before they are destroyed, so
    /// they do not vanish abruptly with the enemy.
    /// </summary>
    void AppAilmentVanish()
    {
        if (appBurnObj != null)
        {
            appBurnObj.GetComponent<ParticleSystem>().Stop();
            Destroy(appBurnObj, 5f);
        }
        if (appPoisonObj != null)
        {
            appPoisonObj.GetComponent<ParticleSystem>().Stop();
            Destroy(appPoisonObj, 5f);
        }
        if (appParalyObj != null)
        {
            appParalyObj.GetComponent<ParticleSystem>().Stop();
            Destroy(appParalyObj, 5f);
        }
        if (appWealthObj != null)
        {
            appWealthObj.GetComponent<ParticleSystem>().Stop();
            Destroy(appWealthObj, 5f);
        }
    }

    void StatusAilment()
    {
        Burn();
        Poison();
        Paralysis();
        Wealth();
    }

    /// <summary>
    /// Keeps the strongest burn rate seen. A weaker source never lowers it.
    /// </summary>
    public void SetBurn(float brdam)
    {
        if (burnDamage < brdam)
        {
            burnDamage = brdam;
        }
    }
    void Burn()
    {
        if (!isBurn)
        {
            return;
        }
        // Burn deals burnDamage per second, scaled by frame time, until its timer runs out.
        fTimeBurn -= Time.deltaTime;


        if (fTimeBurn <= 0)
        {
            fTimeBurn = 0;
            if (appBurnObj != null)
            {
                appBurnObj.GetComponent<ParticleSystem>().Stop();
                Destroy(appBurnObj, 5f);
            }
            isBurn = false;
        }
        else{EnemyDamaged(burnDamage* Time.deltaTime);}
    }

    public void SetPoison(float dam)
    {
        if (poisonDamage < dam)
        {
            poisonDamage = dam;
        }
    }
    /// <summary>
    /// Poison scales with current HP. For example, at hp 200 with poisonDamage 5 it deals
    /// 200*0.01*5 = 10 HP per second, and the damage shrinks as HP falls.
    /// </summary>
    void Poison()
    {
        if (!isPoison)
        {
            return;
        }
        fTimePoison -= Time.deltaTime;

        if (fTimePoison <= 0)
        {
            fTimePoison = 0;
            if (appPoisonObj != null)
            {
                appPoisonObj.GetComponent<ParticleSystem>().Stop();
                Destroy(appPoisonObj, 5f);
            }

            isPoison = false;
        }
        else { EnemyDamaged(hp * 0.01f * poisonDamage * Time.deltaTime); }
    }

    /// <summary>
    /// Each call adds six times the given value. For example, a resistance of 100 needs a total
    /// value above about 16.7 before paralysis can apply.
    /// </summary>
    public void Setparalysis(float dam)
    {
        paralysisAccumulation += dam * 6;
    }
    void Paralysis()
    {
        if (!isParalysis)
        {
            return;
        }

        // While paralysis is active the agent moves at half its walking speed. When the timer
        // ends, it returns to walkSpeed.
        fTimeParalysis -= Time.deltaTime;
        if (fTimeParalysis <= 0 && isParalysis)
        {
            fTimeParalysis = 0;
            if (appParalyObj != null)
            {
                appParalyObj.GetComponent<ParticleSystem>().Stop();
                Destroy(appParalyObj, 5f);
            }
            isParalysis = false;
            agent.speed = walkSpeed;
        }
        else if (isParalysis)
        {
            agent.speed = walkSpeed / 2; 
        }

    }

    /// <summary>
    /// Keeps the largest wealth multiplier seen.
    /// </summary>
    public void SetWealth(float dam)
    {
        if (wealthDamage < dam)
        {
            wealthDamage = dam;
        }
    }
    void Wealth()
    {
        if (!isWealth)
        {
            return;
        }

        fTimeWealth -= Time.deltaTime;
        if (fTimeWealth <= 0)
        {
            fTimeWealth = 0;
            if (appWealthObj != null)
            {
                appWealthObj.GetComponent<ParticleSystem>().Stop();
                Destroy(appWealthObj, 5f);
            }
            isWealth = false;
            pocket = (int)pocketBase;
        }
        else
        {
            // While wealth is active the reward is multiplied, for example pocketBase 2 with
            // wealthDamage 3 pays 6. When wealth ends it reverts to pocketBase truncated.
            pocket = (int)(pocketBase * wealthDamage);
        }

    }

    /// <summary>
    /// Stop is called every frame once a timer reaches 0. Each system therefore plays for about 0.2
    /// s after HitEff or HitEff2.
    /// </summary>
    void HitEffControl()
    {
        if (hitTime1 > 0)
        {
            hitTime1 -= Time.deltaTime;
            
        }
        else { ParSys1.Stop(); }
        if (hitTime2 > 0)
        {
            hitTime2 -= Time.deltaTime;

        }
        else { ParSys2.Stop(); }
    }
    void HitEff()
    {
        hitTime1 = 0.2f;
        ParSys1.Play();
    }
    void HitEff2()
    {
        hitTime2 = 0.2f;    
        ParSys2.Play();
    }
}
