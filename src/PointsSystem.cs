/*
 * Indexes this object's child waypoints. Start stores each child Transform and its PassSystem in
 * parallel arrays, in hierarchy order. PassEnter uses these arrays to route an arriving object to
 * the waypoint whose PassNum equals the requested next number on the same route id, then sends the
 * object NavSetDestination and SetNestPassNum messages.
 */
using UnityEngine;

public class PointsSystem : MonoBehaviour {

    Transform[] passPoints;

    private int cCount;

    //passの自作コンポーネントの格納先
    PassSystem[] passSys;

    // Use this for initialization
    void Start () {

        //子供の数を所得
        cCount = gameObject.transform.childCount;

        //子供の数の配列を作成
        passPoints = new Transform[cCount];

        //子供の数の配列を作成
        passSys = new PassSystem[cCount];


        //大量の子供１人ずつで処理
        int n = 0;

        foreach (Transform child in transform)
        {
            //トランスフォームの保存
            passPoints[n] = child;
            passSys[n] = passPoints[n].GetComponent<PassSystem>();

            n++;


        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    //通行する時に、クラスの変更を行ってから、targetを変えて、移動させるための関数
    public void PassEnter(GameObject obj, int nextPassNum, int id)
    {
        int n = 0;
        int count = 0;

        // Scans every child and keeps the last match, so duplicates resolve to the highest index;
        // if nothing matches, count stays 0 and the first child becomes the target. For example,
        // next number 3 on route 1 picks the last child with PassNum 3 and nPassID 1.
        foreach (Transform child in transform)
        {
            //チャイルドの中からnextPassNumの数字を探して、そのIDを取得
            if (passSys[n].PassNum == nextPassNum && passSys[n].nPassID == id)
            {
                count = n;
            }
            n++;
        }

        //次のpassの数値を確認して、見つけたら、移動させる
        Vector3 target = passPoints[count].transform.position;

        obj.SendMessage("NavSetDestination", target);

        //次のpassNumberを取得して、次のpassポイントへ更新をかける
        obj.SendMessage("SetNestPassNum", passSys[count].NestNum);


    }
}
