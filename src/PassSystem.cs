/*
 * Acts as a trigger waypoint. When an object tagged Enemy enters and its EnemySystem passID
 * matches this point's nPassID, the point either ends the enemy's route or hands it to the parent
 * PointsSystem to head for the next waypoint. The GameSystem on "System", the parent's
 * PointsSystem and the SpawnSystem on "Spawn" are looked up once in Start.
 */
using UnityEngine;

public class PassSystem : MonoBehaviour {

    GameSystem gameSys;
    PointsSystem pSys;
    SpawnSystem spwSys;

    //現在いる配列のid
    public int nPassID;

    //passNum
    public int PassNum;

    //次に行くpassの数
    public int NestNum;

    // Use this for initialization
    void Start (){

        gameSys = GameObject.Find("System").GetComponent<GameSystem>();
        pSys = transform.parent.GetComponent<PointsSystem>();
        spwSys = GameObject.Find("Spawn").GetComponent<SpawnSystem>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    //当たり判定のスクリプト
    void OnTriggerEnter(Collider collider)
    {
        if (collider.transform.tag == "Enemy")
        {

            EnemySystem enemySys = collider.gameObject.GetComponent<EnemySystem>();

            // Enemies on another route pass through this point without any effect.
            if (nPassID != enemySys.passID)
            {
                return;
            }

            // A NestNum of -1 marks the goal: the enemy gets GoalVanish, one heart is removed
            // through DecreaseHeart and -1 is passed to EnemyCount.
            if (NestNum == -1)
            {
                if (enemySys != null)
                {
                    enemySys.GoalVanish();
                }
                //パターン
                gameSys.DecreaseHeart(1);
                spwSys.EnemyCount(-1);
            }
            else
            {
                pSys.PassEnter(collider.gameObject, NestNum, nPassID);
            }
        }

    }

}
