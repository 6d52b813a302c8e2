/*
 * Runs tower placement and tower selection from the main camera. A drag first instantiates a tower
 * (SummonDragStart), then each frame SummonMouseRay moves it and a rune effect to the terrain
 * under the cursor, colouring the rune by whether placement is allowed. SummonDragEnd sets
 * isDragEnd, and if the spot was valid the next Update opens a confirm panel wired to that tower.
 * When no drag is active, a click off the UI selects a tower and shows the level-up, grade and
 * delete menu. SummonCheck feeds the isSummon flag, and GameSystem supplies money checks and cost
 * multipliers.
 */
using UnityEngine;
using UnityEngine.UI;

public class SummonSystem : MonoBehaviour {


    GameObject effObj;

    GameObject rune1;
    GameObject par1;
    GameObject par1b;
    GameObject par2;
    GameObject par3;

    int layerMask;
    int UILayerMask;
    int towerLayerMask;

    /// <summary>
    /// Set by CheckSummon from SummonCheck triggers; false while the placement area overlaps a
    /// tower, enemy or stage object.
    /// </summary>
    bool isSummon;
    /// <summary>
    /// Remembers that the last frame was invalid, so a valid spot stays red until the 0.1 second
    /// wait completes.
    /// </summary>
    bool isRed;
    /// <summary>
    /// Seconds the cursor has stayed on a valid spot; reset to zero whenever the spot becomes
    /// invalid or no drag is active.
    /// </summary>
    float SummonCnt;
    bool isSummonTower;
    /// <summary>
    /// Chosen base prefab: -1 to -6 select a prefab, 0 means none; SummonCancel resets it to 0.
    /// </summary>
    int SummonTowerNum;
    bool isDragEnd;
    /// <summary>
    /// True only after the cursor has stayed on a valid spot for more than 0.1 seconds; with
    /// isDragEnd it triggers the confirm panel.
    /// </summary>
    bool isPossible;
    //タワーの設置位置のBASE
    GameObject base1_1;
    GameObject base1_2;
    GameObject base1_3;
    GameObject base2_1;
    GameObject base2_2;
    GameObject base2_3;

    //SelectTurretUI
    Transform worldCanvasTrans;
    Transform worldOperationCanvasTrans;
    GameObject selectTurretUI;
    GameObject selectedTower;
    Text selectUILevelUpCost;
    Text selectUIUpGreadCost;
    GameObject gradeUIButtonObj;

    //ConfirmUI
    GameObject confirmTowerUI;
    Text confirmUISummonUpCostText;
    Button confirmButtonUI;
    Button denialButtonUI;
    GameObject towerObj;
    /// <summary>
    /// The tower created by the current or latest summon; TowerMouseRay uses its own local
    /// variable, so selecting a tower leaves this field unchanged.
    /// </summary>
    TowerSystem towerSys;
    TowerSystem pastTowerSys;

    GameSystem gameSys;

    bool[] isTurretUnLock;

    void Start()
    {
        GameObject summonEff = Resources.Load("Effect/Summons_Rune") as GameObject;
        effObj = Instantiate(summonEff, Vector3.zero, Quaternion.identity) as GameObject;
        rune1 = effObj.transform.FindChild("Rune_01").gameObject;
        par1 = effObj.transform.FindChild("Rune_particle1").gameObject;
        par1b = effObj.transform.FindChild("Rune_particle1b").gameObject;
        par2 = effObj.transform.FindChild("Rune_particle2").gameObject;
        par3 = effObj.transform.FindChild("Rune_particle3").gameObject;
        rune1.gameObject.SetActive(false);
        par1.SetActive(false);
        par1b.SetActive(false);
        par2.SetActive(false);
        par3.SetActive(false);
        // Adding the shifted bits combines the two layers into one mask, so the placement ray only
        // hits Nav and Terrain colliders.
        layerMask = (1 << LayerMask.NameToLayer("Nav")) + (1 << LayerMask.NameToLayer("Terrain"));
        isSummon = true;
        isRed = false;
        UILayerMask = (1 << LayerMask.NameToLayer("UI")) + (1 << LayerMask.NameToLayer("OperationUI"));
        towerLayerMask = 1 << LayerMask.NameToLayer("Tower");
        base1_1 = Resources.Load("Tower_Base1_1") as GameObject;
        base1_2 = Resources.Load("Tower_Base1_2") as GameObject;
        base1_3 = Resources.Load("Tower_Base1_3") as GameObject;
        base2_1 = Resources.Load("Tower_Base2_1") as GameObject;
        base2_2 = Resources.Load("Tower_Base2_2") as GameObject;
        base2_3 = Resources.Load("Tower_Base2_3") as GameObject;


        worldCanvasTrans = GameObject.Find("WorldCanvas").transform;
        worldOperationCanvasTrans = worldCanvasTrans.FindChild("OperationUI");

        GameObject selectUI = Resources.Load("SelectUI") as GameObject;
        selectTurretUI = Instantiate(selectUI, Vector3.zero, Quaternion.identity) as GameObject;
        selectTurretUI.transform.SetParent(worldOperationCanvasTrans);

        Transform upgrad1 = selectTurretUI.transform.FindChild("selectUI1");
        // The three menu buttons call back into this class, which forwards the choice to the
        // selected tower.
        upgrad1.GetComponent<Button>().onClick.AddListener(SelectLevelUPUI);

        Transform upgrad2 = selectTurretUI.transform.FindChild("selectUI2");
        upgrad2.GetComponent<Button>().onClick.AddListener(SelectGradeUI);
        // Kept so the grade button can be hidden for towers already at grade 3.
        gradeUIButtonObj = upgrad2.gameObject;

        Transform upgrad3 = selectTurretUI.transform.FindChild("selectUI3");
        upgrad3.GetComponent<Button>().onClick.AddListener(SelectDeleteTowerUI);

        selectUILevelUpCost = upgrad1.transform.FindChild("Image/coin/text").GetComponent<Text>();
        selectUIUpGreadCost = upgrad2.transform.FindChild("Image/coin/text").GetComponent<Text>();

        GameObject decisionUI = Resources.Load("DecisionUI") as GameObject;
        confirmTowerUI = Instantiate(decisionUI, Vector3.zero, Quaternion.identity) as GameObject;
        confirmTowerUI.transform.SetParent(worldOperationCanvasTrans);
        Transform confirmUI = confirmTowerUI.transform.FindChild("selectUI1");
        confirmButtonUI = confirmUI.GetComponent<Button>(); ;
        Transform denialUI = confirmTowerUI.transform.FindChild("selectUI2");
        denialButtonUI = denialUI.GetComponent<Button>();


        confirmUISummonUpCostText = confirmUI.transform.FindChild("Image/coin/text").GetComponent<Text>();

        GameObject systemObj = GameObject.Find("System");
        gameSys = systemObj.GetComponent<GameSystem>();

    }

    void Update()
    {
        // Order matters: a finished drag on a valid spot is handled first, an active drag second,
        // and clicks for selection only when neither applies.
        if (isDragEnd && isPossible)
        {
            SammonConfirm();
        }
        else if (isSummonTower)
        {
            SummonMouseRay();

        }
        else
        {
            // Idle frames clear the placement state and park the rune effect out of sight every
            // frame.
            isRed = false;
            isPossible = false;
            SummonCnt = 0.0f;
            SetNegative();

            if (Input.GetMouseButtonDown(0))
            {
                if (!UIMouseRay())
                {

                    if (towerSys != null)
                    {
                        towerSys.TowerStop();
                    }

                    TowerMouseRay();
                }
                else
                {
                    // A click on world-space UI returns early, so pressing a menu button does not
                    // also deselect the tower behind it.
                    return;
                }

            }
        }


    }
    /// <summary>
    /// Instantiates the chosen base at the rune's current position, then links the new TowerSystem
    /// to this class and GameSystem. A value of 0 only logs a warning and leaves towerObj null,
    /// while any value outside 0 to -6, such as 3, falls back to Tower_Base1_1.
    /// </summary>
    void TowerRealization()
    {
        towerObj = null;
        switch (SummonTowerNum)
        {
            case 0:
                Debug.LogWarning("0");
                break;
            case -1:
                towerObj = Instantiate(base1_1, effObj.transform.position, Quaternion.identity) as GameObject;
                break;
            case -2:
                towerObj = Instantiate(base1_2, effObj.transform.position, Quaternion.identity) as GameObject;
                break;
            case -3:
                towerObj = Instantiate(base1_3, effObj.transform.position, Quaternion.identity) as GameObject;
                break;
            case -4:
                towerObj = Instantiate(base2_1, effObj.transform.position, Quaternion.identity) as GameObject;
                break;
            case -5:
                towerObj = Instantiate(base2_2, effObj.transform.position, Quaternion.identity) as GameObject;
                break;
            case -6:
                towerObj = Instantiate(base2_3, effObj.transform.position, Quaternion.identity) as GameObject;
                break;
            default:
                towerObj = Instantiate(base1_1, effObj.transform.position, Quaternion.identity) as GameObject;
                break;
        }

        if (towerObj != null)
        {
            towerSys = towerObj.GetComponent<TowerSystem>();
            towerSys.towerBaseNum = SummonTowerNum;
            towerSys.summonSystem = this;
            towerSys.gameSys = gameSys;
        }


    }
    /// <summary>
    /// Removing all listeners before adding new ones keeps the confirm and deny buttons from also
    /// firing for towers summoned earlier. SummonCancel runs whether or not towerObj exists, which
    /// clears isDragEnd so the panel is set up only once per drag.
    /// </summary>
    void SammonConfirm()
    {
        Debug.Log("SammonConfirm");
        if (towerObj != null)
        {
            confirmTowerUI.transform.position = towerObj.transform.position;
            DisplayConfirm();
            confirmButtonUI.onClick.RemoveAllListeners();
            confirmButtonUI.onClick.AddListener(towerSys.TowerActuation);
            denialButtonUI.onClick.RemoveAllListeners();
            denialButtonUI.onClick.AddListener(towerSys.TowerStop);

        }
        SummonCancel();
    }
    public void DisplayConfirm()
    {
        confirmTowerUI.SetActive(true);
        // Cost shown is the summon cost scaled by the turret type's level, for example a cost of
        // 100 at level 2 shows "-200".
        confirmUISummonUpCostText.text = "-" + towerSys.turSys.summonCost * gameSys.LevelReturn(towerSys.turSys.turretType);
    }
    public void HideConfirm()
    {
        confirmTowerUI.SetActive(false);
    }
    //タワーコーリング.
    void SummonMouseRay()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        // The ray reaches 100 units and only hits the Nav and Terrain layers; a miss hides the
        // rune but leaves the tower where it was.
        if (Physics.Raycast(ray, out hit, 100, layerMask))
        {
            // Placement is allowed only when nothing blocks the spot, the hit collider is tagged
            // Terrain and the player can afford the summon.
            if (isSummon && hit.transform.tag == "Terrain" && SummonMoneyCheck())
            {
                // Time.deltaTime is scaled by Time.timeScale, so at 60 frames per second the 0.1
                // second wait takes about seven frames at x 1, fewer at higher speeds, and never
                // ends while paused.
                SummonCnt += Time.deltaTime;


                if (SummonCnt > 0.1f)
                {
                    Debug.Log("SummonMouseRay");
                    effObj.transform.position = hit.point;
                    rune1.transform.eulerAngles += new Vector3(0, 2.0f, 0);
                    towerObj.transform.position = hit.point;
                    if (towerSys.turSys != null)
                    {
                        towerSys.turSys.RangeSetPosition();
                    }

                    SetBlue();
                    isPossible = true;

                    isRed = false;
                }
                else
                {
                    // During the wait a spot that was just invalid stays red, while one reached
                    // straight from an idle state stays hidden.
                    isPossible = false;
                    if (isRed)
                    {
                        SetRed();
                    }
                    else
                    {
                        SetNegative();
                    }
                    effObj.transform.position = hit.point;
                    rune1.transform.eulerAngles += new Vector3(0, 2.0f, 0);
                    towerObj.transform.position = hit.point;
                    if (towerSys.turSys != null)
                    {
                        towerSys.turSys.RangeSetPosition();
                    }

                }

            }
            else
            {
                isPossible = false;
                // Resetting the counter means the cursor must stay on a valid spot for a full 0.1
                // seconds again after any invalid frame.
                SummonCnt = 0.0f;

                isRed = true;
                SetRed();
                effObj.transform.position = hit.point;
                rune1.transform.eulerAngles += new Vector3(0, 2.0f, 0);
                towerObj.transform.position = hit.point;
                if (towerSys.turSys != null)
                {
                    towerSys.turSys.RangeSetPosition();
                }
            }

        }
        else
        {
            isPossible = false;
            SetNegative();
        }

    }

    public void CheckSummon(bool isSum)
    {
        isSummon = isSum;
    }

    /// <summary>
    /// Returns false when the tower has no turret; otherwise asks GameSystem whether the player can
    /// afford summonCost multiplied by that turret type's level. The local isPossible hides the
    /// field of the same name.
    /// </summary>
    bool SummonMoneyCheck()
    {
        bool isPossible = false;
        if (towerSys.turSys != null)
        {
            isPossible = gameSys.MoneyCheck(towerSys.turSys.summonCost * gameSys.LevelReturn(towerSys.turSys.turretType));
        }

        return isPossible;

    }

    /// <summary>
    /// Red and blue differ only in which of par1 and par1b is active; the rune, par2 and par3 are
    /// shown in both.
    /// </summary>
    void SetRed()
    {
        rune1.gameObject.SetActive(true);
        par1.SetActive(false);
        par1b.SetActive(true);
        par2.SetActive(true);
        par3.SetActive(true);
    }

    void SetBlue()
    {
        rune1.gameObject.SetActive(true);
        par1.SetActive(true);
        par1b.SetActive(false);
        par2.SetActive(true);
        par3.SetActive(true);
    }

    void SetNegative()
    {
        // Moves the effect to a height of 200 as well as hiding it, so it sits away from the play
        // area.
        effObj.transform.position = new Vector3(0.0f, 200.0f, 0.0f);
        rune1.gameObject.SetActive(false);
        par1.SetActive(false);
        par1b.SetActive(false);
        par2.SetActive(false);
        par3.SetActive(false);
    }
    /// <summary>
    /// Entering drag mode here makes Update call SummonMouseRay on each following frame.
    /// </summary>
    public void SummonNum(int num)
    {
        isSummonTower = true;
        isDragEnd = false;

    }
    /// <summary>
    /// Stopping the previous tower before creating a new one means only the newest summon stays
    /// pending.
    /// </summary>
    public void SummonDragStart(int num)
    {
        SummonTowerNum = num;
        if (towerSys != null)
        {
            towerSys.TowerStop();

        }
        TowerRealization();

    }
    /// <summary>
    /// Leaving isSummonTower false ends the cursor tracking; whether the confirm panel opens is
    /// decided by isPossible on the next Update.
    /// </summary>
    public void SummonDragEnd()
    {        
        isSummonTower = false;
        isDragEnd = true;

        if (isRed)
        {
            if (towerSys != null)
            {
                towerSys.TowerStop();
            }
        }

        
    }
    public void SummonCancel()
    {
        Debug.Log("SummonCancel");
        isSummonTower = false;
        isDragEnd = false;
        SummonTowerNum = 0;//default.
    }
    /// <summary>
    /// Returns true if the cursor ray hits anything on the UI or OperationUI layers within 100
    /// units.
    /// </summary>
    bool UIMouseRay()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 100.0f, UILayerMask))
        {
            Debug.Log("UI HIT");
            return true;

        }
        return false;
    }
    /// <summary>
    /// On a hit the menu moves onto the clicked tower, the previous tower's range is hidden and the
    /// clicked one's is shown. Level-up and grade costs use the same level multiplier as summoning.
    /// Clicking empty space hides the menu, the info panel and the last selected range.
    /// </summary>
    void TowerMouseRay()
    {
        Ray ray;
        RaycastHit hit;
        TowerSystem towerSys = null;
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit, 100.0f, towerLayerMask))
        {
            if (pastTowerSys != null)
            {
                pastTowerSys.DisplayRange(false);
            }
            selectTurretUI.SetActive(true);
            selectedTower = hit.transform.gameObject;

            towerSys = selectedTower.GetComponent<TowerSystem>();
            selectUILevelUpCost.text = "-" + towerSys.turSys.levelCost * gameSys.LevelReturn(towerSys.turSys.turretType);
            selectUIUpGreadCost.text = "-" + towerSys.turSys.gradCost * gameSys.LevelReturn(towerSys.turSys.turretType);

            pastTowerSys = towerSys;

            selectTurretUI.transform.position = hit.transform.position;
            if (towerSys != null)
            {
                towerSys.DisplayRange(true);
                towerDisplayInfo(ConvertDisplayNumber(towerSys.towerBaseNum));
                if (towerSys.turSys.turretGrade == 3)
                {
                    gradeUIButtonObj.SetActive(false);
                }
                else
                {
                    gradeUIButtonObj.SetActive(true);
                }

             }


        }
        else
        {
            towerHideInfo();
            if (towerSys != null)
            {
                towerSys.DisplayRange(false);
            }
            selectTurretUI.SetActive(false);
            if (pastTowerSys != null)
            {
                pastTowerSys.DisplayRange(false);
            }
        }
    }

    /// <summary>
    /// Each menu action does nothing when no tower is selected; otherwise it hides the menu and
    /// sends the action to the tower by method name.
    /// </summary>
    public void SelectLevelUPUI()
    {
        if (selectedTower == null)
        {
            return;
        }
        selectTurretUI.SetActive(false);
        selectedTower.SendMessage("SelectLevelUp");
    }

    public void SelectGradeUI()
    {
        Debug.Log("UIBUTTON 2");
        if (selectedTower == null)
        {
            return;
        }
        selectTurretUI.SetActive(false);
        selectedTower.SendMessage("SelectGrade");
    }
    public void SelectDeleteTowerUI()
    {

        Debug.Log("UIBUTTON 3");
        if (selectedTower == null)
        {
            return;
        }
        towerHideInfo();
        selectTurretUI.SetActive(false);
        selectedTower.SendMessage("SelectDelete");
    }

    void towerDisplayInfo(int num)
    {
        gameSys.DisplayInfo(num);
    }
    void towerHideInfo()
    {
        gameSys.HideInfo();
    }
    /// <summary>
    /// Maps base numbers in groups of three to one display number, such as 13, 14 and 15 to 5.
    /// Values outside the listed cases, such as 7 or 19, return 0.
    /// </summary>
    int ConvertDisplayNumber(int num)
    {
        int displayNumber = 0;
        switch (num)
        {
            case 1:
                displayNumber = 1;
                break;
            case 2:
                displayNumber = 1;
                break;
            case 3:
                displayNumber = 1;
                break;
            case 4:
                displayNumber = 2;
                break;
            case 5:
                displayNumber = 2;
                break;
            case 6:
                displayNumber = 2;
                break;
            case 10:
                displayNumber = 4;
                break;
            case 11:
                displayNumber = 4;
                break;
            case 12:
                displayNumber = 4;
                break;
            case 13:
                displayNumber = 5;
                break;
            case 14:
                displayNumber = 5;
                break;
            case 15:
                displayNumber = 5;
                break;
            case 16:
                displayNumber = 6;
                break;
            case 17:
                displayNumber = 6;
                break;
            case 18:
                displayNumber = 6;
                break;
            case 22:
                displayNumber = 8;
                break;
            case 23:
                displayNumber = 8;
                break;
            case 24:
                displayNumber = 8;
                break;
            case 25:
                displayNumber = 9;
                break;
            case 26:
                displayNumber = 9;
                break;
            case 27:
                displayNumber = 9;
                break;
            case 28:
                displayNumber = 10;
                break;
            case 29:
                displayNumber = 10;
                break;
            case 30:
                displayNumber = 10;
                break;
            case 34:
                displayNumber = 12;
                break;
            case 35:
                displayNumber = 12;
                break;
            case 36:
                displayNumber = 12;
                break;
        }

        return displayNumber;

    }
}
