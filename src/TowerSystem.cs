/*
 * Manages one tower: it spawns a world-space health bar and a turret prefab chosen by
 * towerBaseNum, tracks durability, and handles grade-up, level-up, delete, activation and cancel
 * requests. The public fields towerBaseNum, gameSys and summonSystem must be set before Start
 * runs, because Start reads the number and hands gameSys on to the turret. Until TowerActuation
 * runs, the tower is a preview: its collider and NavMeshObstacle are off, the bar follows it every
 * frame, and TowerStop can remove it. DamegeTower lowers hp, and at zero BreakedTower tears down
 * the turret, the bar and the tower. All coin costs go through gameSys and are scaled by
 * LevelReturn of the turret type.
 */
using UnityEngine;
using UnityEngine.UI;

public class TowerSystem : MonoBehaviour
{
    /// <summary>
    /// Cached own transform, read by every positioning step.
    /// </summary>
    private Transform trans;

    //タワー耐久値
    private float maxHP;
    /// <summary>
    /// Current durability: it starts at maxHP in Start, only drops through DamegeTower, and is
    /// pinned to 0 when the tower breaks.
    /// </summary>
    private float hp;

    //タワーナンバー
    [HideInInspector]
    public int towerBaseNum;

    //タワーObj
    private GameObject setTowerBase;
    /// <summary>
    /// Turret spawn point, 2.7 units above the tower's position.
    /// </summary>
    private Vector3 setVec3;
    private GameObject setTurret;

    //タワーHP用
    private Transform hpBarTrans;
    /// <summary>
    /// The bar is parented under the WorldCanvas child "TowerInfo", not under the tower, so every
    /// teardown path must destroy hpBarTrans separately.
    /// </summary>
    private RectTransform hpBar;
    private GameObject hpBarPre;
    private Transform redBar;
    private Transform worldCanvasTrans;
    private RectTransform worldCanvas;
    private Transform worldTowerCanvasTrans;

    /// <summary>
    /// Set once a turret prefab is instantiated; while true, SelectTowerTurret refuses to place
    /// another.
    /// </summary>
    private bool isSetTurret;
    /// <summary>
    /// Set by TowerActuation. After that, Update stops moving the bar and TowerStop does nothing
    /// beyond hiding info.
    /// </summary>
    private bool isActuation;

    /// <summary>
    /// Points at the TurretSystem of the current turret and is replaced whenever TurretInsta spawns
    /// a new one.
    /// </summary>
    [HideInInspector]
    public TurretSystem turSys;

    private BoxCollider boxCollid;
    private NavMeshObstacle nMO;

    //タワー範囲用
    private GameObject rangeEff;

    /// <summary>
    /// Optional; it is used only to hide its confirmation UI on activation or cancel.
    /// </summary>
    [HideInInspector]
    public SummonSystem summonSystem;

    private GameObject InstEff;
    private GameObject gradeEff;
    private GameObject dstEff;
    private GameObject levelUpEff;

    /// <summary>
    /// Every cost check and charge goes through this, and TurretInsta copies it into each turret it
    /// spawns.
    /// </summary>
    [HideInInspector]
    public GameSystem gameSys;

    private void Start()
    {
        trans = transform;
        //タワー耐久度バー用
        this.hpBarPre = Resources.Load("HPbar") as GameObject;
        this.worldCanvasTrans = GameObject.Find("WorldCanvas").transform;
        this.worldCanvas = worldCanvasTrans.GetComponent<RectTransform>();
        this.worldTowerCanvasTrans = this.worldCanvasTrans.FindChild("TowerInfo");
        // If the prefab fails to load, hpBar and redBar stay null and UIControl does nothing.
        if (this.hpBarPre != null) {
            GameObject hpBarObj = Instantiate (this.hpBarPre, Vector3.zero, Quaternion.identity) as GameObject;
            hpBarTrans = hpBarObj.transform;
            hpBarTrans.SetParent (this.worldTowerCanvasTrans);
            hpBar = hpBarTrans.GetComponent<RectTransform> ();

            redBar = this.hpBarTrans.FindChild ("RedBar");
            Image redIm = this.redBar.GetComponent<Image> ();
            // The child named "RedBar" is the fill, tinted blue here; DamegeTower shrinks its x
            // scale to show remaining durability.
            redIm.color = Color.blue;
        }

        // Called once here so the bar is in place before the first frame.
        UIControl();

        // Negative numbers set durability in steps of 100 (-1 gives 100, -6 gives 600), and
        // positive turret numbers fall to the default of 100. A 0 logs a warning and returns
        // early, so hp stays 0, the collider is left as it was, no effects are loaded and no
        // turret appears.
        switch (this.towerBaseNum) {
        case 0:
            Debug.LogWarning ("Warning");
            return;
        case -1:
            this.maxHP = 100f;
            break;
        case -2:
            this.maxHP = 200f;
            break;
        case -3:
            this.maxHP = 300f;
            break;
        case -4:
            this.maxHP = 400f;
            break;
        case -5:
            this.maxHP = 500f;
            break;
        case -6:
            this.maxHP = 600f;
            break;
        default:
            this.maxHP = 100f;
            break;
        }
            
        this.hp = maxHP;

        // The collider and NavMeshObstacle stay off while the tower is a preview; TowerActuation
        // turns them on.
        this.boxCollid = trans.GetComponent<BoxCollider> ();
        this.nMO = this.trans.GetComponent<NavMeshObstacle> ();
        if (this.boxCollid != null) {
            this.boxCollid.enabled = false;
        }
        if (this.nMO != null) {
            this.nMO.enabled = false;
        }
        // Effect prefabs; every instance spawned from them is destroyed after 5 seconds.
        this.InstEff = Resources.Load ("Effect/InstEff") as GameObject;
        this.gradeEff = Resources.Load ("Effect/GradeUpEff") as GameObject;
        this.dstEff = Resources.Load ("Effect/DstTurrEff") as GameObject;
        this.levelUpEff = Resources.Load ("Effect/LevelUpEff") as GameObject;

        // The same number picks the turret. For example, 5 yields Tow_Cannon2 on a 100-durability
        // tower. A negative number matches no case in TurretInsta, so no turret spawns and
        // isSetTurret stays false until SelectTowerTurret supplies one.
        TurretInsta (this.towerBaseNum);
    }

    //UICotrol
    private void Update()
    {
        // Once the tower is activated, the bar is left at its last position.
        if (isActuation)
            return;
        UIControl();
    }

    //UIの位置を更新
    private void UIControl()
    {
        if (this.worldCanvas != null && this.hpBar != null)
        {
            // The bar sits 5 units above the tower's pivot, shifted 1.2 on x and 0.2 on z.
            Vector3 pos = new Vector3(this.trans.position.x + 1.2f, this.trans.position.y + 5.0f, this.trans.position.z + 0.2f);
            this.hpBar.position = pos;
        }
    }

    //タワー被ダメージ
    public void DamegeTower(float dm)
    {
        // A broken tower is only destroyed at the end of the frame; later hits in that frame
        // must not break it again.
        if (this.hp <= 0)
            return;
        // Example: with maxHP 200, hp 200 and dm 50, hp becomes 150 and ratio 0.75, so the fill is
        // scaled to 0.75 on x.
        this.hp -= dm;
        float ratio = this.hp / maxHP;
        if (this.redBar == null)
            return;
        this.redBar.localScale = new Vector3(1.0f * ratio, 1.0f, 1.0f);
        // Crossing zero breaks the tower once, and hp is pinned at 0 rather than left negative.
        if (this.hp <= 0)
        {
            this.hp = 0;
            BreakedTower();
        }
    }

    /// <summary>
    /// Shared teardown for damage and SelectDelete. It runs the turret's own cleanup, plays a
    /// destruction effect at the tower's position rotated 270 degrees on x, then removes the
    /// canvas-owned bar and the tower itself.
    /// </summary>
    private void BreakedTower()
    {
        if (this.turSys != null)
        {
            turSys.TurretDestroy();
        }
        GameObject dstEffObj = Instantiate (this.dstEff, this.trans.position, Quaternion.Euler (270f, 0f, 0f)) as GameObject;
        Destroy (dstEffObj, 5f);
        Destroy(this.hpBarTrans.gameObject);
        Destroy(this.gameObject);
    }

    //召喚されたタレットタイプを教える
    public void SelectTowerTurret(int num)
    {
        if (this.isSetTurret)
            return;
        TurretInsta (num);
    }

    public void SelectLevelUp(){
        if (this.turSys == null)
            return;
        // The cost is levelCost times LevelReturn for this turret type. MoneyCheck tests the cost
        // before DecreaseCoins takes the same amount.
        if (!this.gameSys.MoneyCheck (this.turSys.levelCost * this.gameSys.LevelReturn (this.turSys.turretType)))
            return;
        this.gameSys.DecreaseCoins (this.turSys.levelCost * this.gameSys.LevelReturn (this.turSys.turretType));
        // The level-up is recorded through LevelUpSave with towerBaseNum, which SelectGrade
        // advances with each grade.
        this.gameSys.LevelUpSave (this.towerBaseNum);
        // The level-up effect spawns 4 units above the tower.
        Vector3 InstPos = new Vector3 (this.trans.position.x, this.trans.position.y + 4.0f, this.trans.position.z);
        GameObject levelUpEffObj = Instantiate (this.levelUpEff, InstPos, Quaternion.Euler (270f, 0f, 0f)) as GameObject;
        Destroy (levelUpEffObj, 5f);
        this.gameSys.DisplayInfo (0);
    }

    //タレット進化
    public void SelectGrade()
    {
        // A turret is required, and grade 3 is the cap. The cost is gradCost times LevelReturn,
        // checked the same way as in SelectLevelUp.
        if (!this.isSetTurret || this.turSys == null || this.turSys.turretGrade == 3)
            return;
        if (!this.gameSys.MoneyCheck (this.turSys.gradCost * this.gameSys.LevelReturn (this.turSys.turretType)))
            return;
        this.gameSys.DecreaseCoins (this.turSys.gradCost *this.gameSys.LevelReturn(this.turSys.turretType));
        // A grade-3 turret returns above before any coins are taken. Grades 1 to 3 match each
        // turret family's three consecutive numbers in TurretInsta.
        if (this.turSys.turretGrade != 3)
        {
            // Moves to the next number in the same family. For example, 4 (Tow_Cannon1, grade 1)
            // becomes 5 (Tow_Cannon2, grade 2).
            this.towerBaseNum += 1;
            this.turSys.turretGrade += 1;
            GameObject effObj = Instantiate (this.gradeEff, this.setTurret.transform.position, Quaternion.identity) as GameObject;
            Destroy (effObj, 5f);
            // The old turret's UI is hidden first. Destroy takes effect at the end of the frame,
            // and TurretInsta then repoints turSys at the new turret, so the activation call below
            // reaches the replacement.
            this.turSys.DisplaySelectUI (false);
            Destroy(this.setTurret);
            TurretInsta(this.towerBaseNum);
            this.turSys.TurretActuation ();
        }
    }

    //タレット削除
    public void SelectDelete()
    {
        // The null check lets a tower without a turret still be deleted.
        if (this.turSys != null) {
            this.turSys.DisplaySelectUI (false);
        }

        // Deleting uses the same teardown as breaking, so it also plays the destruction effect.
        BreakedTower ();
    }

    //タレット範囲表示
    public void DisplayRange(bool isDis)
    {
        // Only the turret draws its UI; a tower without a turret shows nothing.
        if (this.turSys != null) {
            this.turSys.DisplaySelectUI (isDis);
        }
    }

    //タワー稼働
    public void TowerActuation()
    {
        // Turns on the collision and navmesh obstruction that Start switched off.
        if (this.boxCollid != null) {
            this.boxCollid.enabled = true;
        }
        if (this.nMO != null) {
            this.nMO.enabled = true;
        }
        Debug.Log ("10");
        this.isActuation = true;
        if (this.turSys != null)
        {
            // The summon cost charged here is summonCost times LevelReturn of the turret type. The
            // effect appears at the turret's position.
            this.gameSys.DecreaseCoins (this.turSys.summonCost * this.gameSys.LevelReturn(this.turSys.turretType));
            GameObject InstEffObj = Instantiate (this.InstEff, this.setTurret.transform.position, Quaternion.Euler(270f, 0f, 0f)) as GameObject;
            Destroy (InstEffObj, 5f);
            turSys.TurretActuation ();
        }
        if (this.summonSystem != null)
        {
            this.summonSystem.HideConfirm ();
        }
    }

    //タワー召喚キャンセル
    public void TowerStop()
    {
        // The info panel is hidden even for an active tower; only an unactivated preview is
        // actually removed below.
        this.gameSys.HideInfo ();
        if (this.isActuation)
            return;
        if (this.turSys != null)
        {
            turSys.TurretDestroy();
        }
        if (this.summonSystem != null)
        {
            this.summonSystem.HideConfirm ();
        }
        // Same teardown as BreakedTower, but without the destruction effect.
        Destroy(this.hpBarTrans.gameObject);
        Destroy(this.gameObject);
    }

    //タワーベース
    private void TowerBaseInsta(int num)
    {
        // Numbers 1 to 6 map to base prefabs parented to the tower; any other number spawns
        // nothing.
        GameObject towerBasePre;
        switch (num)
        {
            case 1:
                towerBasePre = Resources.Load ("Tower_Base1_1") as GameObject;
                break;
            case 2:
                towerBasePre = Resources.Load ("Tower_Base1_2") as GameObject;
                break;
            case 3:
                towerBasePre = Resources.Load ("Tower_Base1_3") as GameObject;
                break;
            case 4:
                towerBasePre = Resources.Load ("Tower_Base2_1") as GameObject;
                break;
            case 5:
                towerBasePre = Resources.Load ("Tower_Base2_2") as GameObject;
                break;
            case 6:
                towerBasePre = Resources.Load ("Tower_Base2_3") as GameObject;
                break;
            default:
                return;
        }
        if (towerBasePre != null) {
            setTowerBase = Instantiate (towerBasePre, this.trans.position, Quaternion.identity) as GameObject;
            setTowerBase.transform.parent = this.trans;
        }
    }

    public void TurretInsta(int num)
    {
        // The 48 cases form 16 families of three consecutive numbers: family index is (num-1)/3
        // and grade is (num-1)%3+1. For example, 20 gives 19/3 = 6, the seventh family
        // (Tow_Gauss), and 19%3+1 = 2, so Tow_Gauss2. Rocket spans two families, 40 to 45. Any
        // other number, including 0 and negatives, returns without changing state.
        GameObject setTurPre;
        switch (num)
        {
            case 1:
                setTurPre = Resources.Load("Tow_Acid1") as GameObject;
                break;
            case 2:
                setTurPre = Resources.Load("Tow_Acid2") as GameObject;
                break;
            case 3:
                setTurPre = Resources.Load ("Tow_Acid3") as GameObject;
                break;
            case 4:
                setTurPre = Resources.Load("Tow_Cannon1") as GameObject;
                break;
            case 5:
                setTurPre = Resources.Load("Tow_Cannon2") as GameObject;
                break;
            case 6:
                setTurPre = Resources.Load ("Tow_Cannon3") as GameObject;
                break;
             case 7:
                setTurPre = Resources.Load("Tow_Crossbow1") as GameObject;
                break;
            case 8:
                setTurPre = Resources.Load("Tow_Crossbow2") as GameObject;
                break;
            case 9:
                setTurPre = Resources.Load ("Tow_Crossbow3") as GameObject;
                break;
            case 10:
                setTurPre = Resources.Load("Tow_Crystal1") as GameObject;
                break;
            case 11:
                setTurPre = Resources.Load("Tow_Crystal2") as GameObject;
                break;
            case 12:
                setTurPre = Resources.Load ("Tow_Crystal3") as GameObject;
                break;
            case 13:
                setTurPre = Resources.Load("Tow_Fire1") as GameObject;
                break;
            case 14:
                setTurPre = Resources.Load("Tow_Fire2") as GameObject;
                break;
            case 15:
                setTurPre = Resources.Load ("Tow_Fire3") as GameObject;
                break;
            case 16:
                setTurPre = Resources.Load("Tow_Gatling1") as GameObject;
                break;
            case 17:
                setTurPre = Resources.Load("Tow_Gatling2") as GameObject;
                break;
            case 18:
                setTurPre = Resources.Load ("Tow_Gatling3") as GameObject;
                break;
            case 19:
                setTurPre = Resources.Load("Tow_Gauss1") as GameObject;
                break;
            case 20:
                setTurPre = Resources.Load("Tow_Gauss2") as GameObject;
                break;
            case 21:
                setTurPre = Resources.Load ("Tow_Gauss3") as GameObject;
                break;
            case 22:
                setTurPre = Resources.Load("Tow_Hammer1") as GameObject;
                break;
            case 23:
                setTurPre = Resources.Load("Tow_Hammer2") as GameObject;
                break;
            case 24:
                setTurPre = Resources.Load ("Tow_Hammer3") as GameObject;
                break;
            case 25:
                setTurPre = Resources.Load("Tow_Laser1") as GameObject;
                break;
            case 26:
                setTurPre = Resources.Load("Tow_Laser2") as GameObject;
                break;
            case 27:
                setTurPre = Resources.Load ("Tow_Laser3") as GameObject;
                break;
            case 28:
                setTurPre = Resources.Load("Tow_Machinegun1") as GameObject;
                break;
            case 29:
                setTurPre = Resources.Load("Tow_Machinegun2") as GameObject;
                break;
            case 30:
                setTurPre = Resources.Load ("Tow_Machinegun3") as GameObject;
                break;
            case 31:
                 setTurPre = Resources.Load("Tow_Mortar1") as GameObject;
                break;
            case 32:
                setTurPre = Resources.Load("Tow_Mortar2") as GameObject;
                break;
            case 33:
                setTurPre = Resources.Load ("Tow_Mortar3") as GameObject;
                break;
             case 34:
                setTurPre = Resources.Load("Tow_Plasma1") as GameObject;
                break;
            case 35:
                setTurPre = Resources.Load("Tow_Plasma2") as GameObject;
                break;
            case 36:
                setTurPre = Resources.Load ("Tow_Plasma3") as GameObject;
                break;
             case 37:
                setTurPre = Resources.Load("Tow_Radar1") as GameObject;
                break;
            case 38:
                setTurPre = Resources.Load("Tow_Radar2") as GameObject;
                break;
            case 39:
                setTurPre = Resources.Load ("Tow_Radar3") as GameObject;
                break;
             case 40:
                setTurPre = Resources.Load("Tow_Rocket1_1") as GameObject;
                break;
            case 41:
                setTurPre = Resources.Load("Tow_Rocket1_2") as GameObject;
                break;
            case 42:
                setTurPre = Resources.Load ("Tow_Rocket1_3") as GameObject;
                break;
            case 43:
                setTurPre = Resources.Load("Tow_Rocket2_1") as GameObject;
                break;
            case 44:
                setTurPre = Resources.Load("Tow_Rocket2_2") as GameObject;
                break;
            case 45:
                setTurPre = Resources.Load ("Tow_Rocket2_3") as GameObject;
                break;
            case 46:
                setTurPre = Resources.Load("Tow_Tesla1") as GameObject;
                break;
            case 47:
                setTurPre = Resources.Load("Tow_Tesla2") as GameObject;
                break;
            case 48:
                setTurPre = Resources.Load ("Tow_Tesla3") as GameObject;
                break;           
            default:
                return;
        }
        // If the prefab fails to load, the tower keeps its current turret state.
        if (setTurPre != null) {
            Vector3 pos = this.trans.position;
            this.setVec3 = new Vector3 (pos.x, pos.y + 2.7f, pos.z);
            this.setTurret = Instantiate (setTurPre, this.setVec3, Quaternion.identity) as GameObject;
            // The turret is parented to the tower so it moves with it and is destroyed along with
            // it.
            this.setTurret.transform.parent = this.trans;
            this.isSetTurret = true;
            // Every prefab listed above needs a TurretSystem component, because the next line uses
            // it to hand over gameSys.
            this.turSys = setTurret.GetComponent<TurretSystem> ();
            this.turSys.gameSys = this.gameSys;
        }
    }
}
