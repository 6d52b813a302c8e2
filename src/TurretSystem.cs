using UnityEngine;

public class TurretSystem : MonoBehaviour {

    //タレットのタイプ（GameSystem.LevelReturnと同じ番号）
    //1:Gatling, 2:Fire, 3:Acid, 4:Cannon, 5:Hammer, 6:Laser, 8:Crystal, 9:Plasma, 13:Machinegun
    public int turretType;
    //タレットのグレード（1～3）
    public int turretGrade = 1;

    //コスト
    [HideInInspector]
    public int summonCost;
    [HideInInspector]
    public int levelCost;
    [HideInInspector]
    public int gradCost;

    //sys
    [HideInInspector]
    public GameSystem gameSys;

    Transform trans;
    float range;            //攻撃範囲
    float basePower;        //基本攻撃力
    float interval;         //攻撃間隔
    float time;
    GameObject bulletPre;   //弾のプレハブ
    float bulletSpeed = 25f;
    GameObject rangeObj;    //範囲表示
    bool isActuation;

    // SummonSystemは出現したフレームでコストを読むので、Startではなくここで設定する
    void Awake()
    {
        trans = transform;

        switch (turretType)
        {
            case 1://Gatling
                summonCost = 40;
                levelCost = 20;
                gradCost = 80;
                range = 16f;
                basePower = 6f;
                interval = 0.2f;
                break;
            case 2://Fire 火傷状態
                summonCost = 60;
                levelCost = 30;
                gradCost = 120;
                range = 8f;
                basePower = 8f;
                interval = 1f;
                bulletPre = Resources.Load("Bullet/Fire") as GameObject;
                break;
            case 3://Acid 毒状態
                summonCost = 60;
                levelCost = 30;
                gradCost = 120;
                range = 8f;
                basePower = 5f;
                interval = 1f;
                bulletPre = Resources.Load("Bullet/Acid") as GameObject;
                break;
            case 4://Cannon 爆発
                summonCost = 70;
                levelCost = 35;
                gradCost = 140;
                range = 8f;
                basePower = 40f;
                interval = 2f;
                bulletPre = Resources.Load("Bullet/Cannon") as GameObject;
                break;
            case 5://Hammer 範囲の中の敵を同時攻撃
                summonCost = 80;
                levelCost = 40;
                gradCost = 160;
                range = 10f;
                basePower = 25f;
                interval = 1.5f;
                break;
            case 6://Laser 貫通攻撃
                summonCost = 70;
                levelCost = 35;
                gradCost = 140;
                range = 10f;
                basePower = 15f;
                interval = 1f;
                bulletPre = Resources.Load("Bullet/Laser") as GameObject;
                break;
            case 8://Crystal 獲得金を増やす
                summonCost = 60;
                levelCost = 30;
                gradCost = 120;
                range = 8f;
                basePower = 2f;
                interval = 1f;
                bulletPre = Resources.Load("Bullet/Crystal") as GameObject;
                break;
            case 9://Plasma 麻痺状態
                summonCost = 200;
                levelCost = 100;
                gradCost = 400;
                range = 13f;
                basePower = 5f;
                interval = 0.5f;
                bulletPre = Resources.Load("Bullet/Plasma") as GameObject;
                break;
            case 13://Machinegun
                summonCost = 250;
                levelCost = 120;
                gradCost = 500;
                range = 6f;
                basePower = 40f;
                interval = 0.5f;
                break;
            default:
                Debug.LogWarning("default turret");
                break;
        }

        //範囲表示（非表示で開始）
        GameObject rangePre = Resources.Load("Effect/RangeEff") as GameObject;
        rangeObj = Instantiate(rangePre, trans.position, Quaternion.identity) as GameObject;
        rangeObj.transform.localScale = new Vector3(range * 2, 1f, range * 2);
        rangeObj.SetActive(false);
    }

    void Update()
    {
        //稼働前と破棄後は攻撃しない
        if (!isActuation)
        {
            return;
        }
        time += Time.deltaTime;
        if (time < interval)
        {
            return;
        }

        GameObject target = SearchTarget();
        if (target == null)
        {
            return;
        }
        time = 0;

        float power = Power();
        switch (turretType)
        {
            case 1://Gatling
            case 13://Machinegun
                target.SendMessage("EnemyDamaged", power);
                target.SendMessage("HitEff");
                break;
            case 5://Hammer
                foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
                {
                    if (Distance(enemy) <= range)
                    {
                        enemy.SendMessage("EnemyDamaged", power);
                        enemy.SendMessage("HitEff2");
                    }
                }
                break;
            default:
                Shot(target, power);
                break;
        }
    }

    //攻撃力：グレードと保存されたレベルで上がる
    float Power()
    {
        int level = gameSys.LevelReturn(turretType);
        return basePower * (1f + (turretGrade - 1) * 0.5f) * (1f + (level - 1) * 0.2f);
    }

    //範囲内で一番近い敵
    GameObject SearchTarget()
    {
        GameObject target = null;
        float nearest = range;
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            float dis = Distance(enemy);
            if (dis <= nearest)
            {
                nearest = dis;
                target = enemy;
            }
        }
        return target;
    }

    //高さを除いた距離
    float Distance(GameObject enemy)
    {
        Vector3 vec = enemy.transform.position - trans.position;
        vec.y = 0;
        return vec.magnitude;
    }

    //弾の発射（BulletSystemが当たり判定をする）
    void Shot(GameObject target, float power)
    {
        if (bulletPre == null)
        {
            return;
        }
        Vector3 dir = (target.transform.position - trans.position).normalized;
        GameObject bullet = Instantiate(bulletPre, trans.position, Quaternion.identity) as GameObject;
        bullet.GetComponent<Rigidbody>().velocity = dir * bulletSpeed;
        bullet.GetComponent<BulletSystem>().SetOffensivePower(power);
        Destroy(bullet, 2.0f);
    }

    //召喚中の範囲表示の追従
    public void RangeSetPosition()
    {
        rangeObj.transform.position = trans.position;
    }

    //選択時の範囲表示
    public void DisplaySelectUI(bool isDis)
    {
        rangeObj.SetActive(isDis);
    }

    //稼働
    public void TurretActuation()
    {
        isActuation = true;
        time = 0;
    }

    //破棄
    public void TurretDestroy()
    {
        isActuation = false;
        Destroy(rangeObj);
    }
}
