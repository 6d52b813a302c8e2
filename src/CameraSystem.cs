using UnityEngine;

public class CameraSystem : MonoBehaviour {
	//カメラのスピード
	public float speed;

	//カメラ制限
	public float maxXLimit = 1000f;		//X限界座標 max
	public float minXLimit = 0f;		//X限界座標 min
	public float maxZLimit = 30f;		//Z限界座標 max
	public float minZLimit = 60;		//Z限界座標 min

	//カメラの座標
	private Transform trans;
	private Vector3 pos;

	//ドラッグ
	private bool isDrag;
	//インスペクター上の操作
	public bool isSetInspector;

	//タッチ
	private Vector2 oldTouchVector;
	private float oldTouchDistance;
	private Vector2?[] oldTouchPositions = new Vector2?[2];

	// Use this for initialization
	void Start () {
		//座標の読み込み
		trans = transform;

		//ステージの制限ポジションを設定
		if (!isSetInspector) {
			SetStageLimit ();
		}
	}

	// Update is called once per frame
	void Update () {

		//ドラッグ中は処理しない
		if (isDrag) {
			return;
		}

		//スマホ操作
		TouchMove ();

		//ステージの制限
		StageLimit ();
	}

	//----スマホ操作-----
	void TouchMove () {

		//タッチされていない場合
		if(Input.touchCount == 0) {
			// Clearing on release makes the next touch set a new anchor instead of jumping.
			oldTouchPositions[0] = null;
			oldTouchPositions[1] = null;
		}

		//もし指が１本の場合
		else if(Input.touchCount == 1 ) {
			Debug.Log ("touchCount 1");
			//前回の指の位置が無い場合
			if(oldTouchPositions[0] == null || oldTouchPositions[1] != null) {
				//指の位置を代入
				oldTouchPositions[0] = Input.GetTouch(0).position;
				oldTouchPositions[1] = null;
			} else {
				Debug.Log ("touchCount move");
				Vector2 touchVector = Input.GetTouch(0).position;
				// Converts pixels to world units: dragging one screen height moves 2 ×
				// orthographicSize. For example, size 10, 1000 px high and a 100 px drag gives 2
				// units, opposite to the finger.
				Vector3 vCameraMoveAmountZX = transform.TransformDirection(((oldTouchPositions[0] - touchVector) * GetComponent<Camera>().orthographicSize / GetComponent<Camera>().pixelHeight * 2f).Value);
				// Height stays fixed; only X and Z pan.
				transform.position = new Vector3(transform.position.x + vCameraMoveAmountZX.x, transform.position.y, transform.position.z + vCameraMoveAmountZX.z);

				// Stored so the next frame moves by the change alone.
				oldTouchPositions[0] = touchVector;
			}
		}
	}

	//----ステージのカメラの限界値---
	void SetStageLimit () {

		//ステージ毎の場所
		switch (SelectSceneSystem.stageNumber) {
		case 1:
			speed = 10f;				//カメラスピード
			maxXLimit = 38f;					//X限界座標 max
			minXLimit = 7f;					//X限界座標 min
			maxZLimit = 58.5f;					//Z限界座標 max
			minZLimit = 30f;
			break;	//Z限界座標 min
		case 2:
			speed = 10f;				//カメラスピード
			maxXLimit = 32f;					//X限界座標 max
			minXLimit = 10f;					//X限界座標 min
			maxZLimit = 90f;					//Z限界座標 max
			minZLimit = 35f;					//Z限界座標 min
			break;
		case 3:
			speed = 10f;				//カメラスピード
			maxXLimit = 52f;					//X限界座標 max
			minXLimit = 10f;					//X限界座標 min
			maxZLimit = 74f;					//Z限界座標 max
			minZLimit = 35f;					//Z限界座標 min
			break;
		case 4:
			speed = 10f;				//カメラスピード
			maxXLimit = 32f;					//X限界座標 max
			minXLimit = 10f;					//X限界座標 min
			maxZLimit = 90f;					//Z限界座標 max
			minZLimit = 35f;					//Z限界座標 min
			break;
		case 5:
			speed = 10f;				//カメラスピード
			maxXLimit = 52f;					//X限界座標 max
			minXLimit = 10f;					//X限界座標 min
			maxZLimit = 74f;					//Z限界座標 max
			minZLimit = 35f;					//Z限界座標 min
			break;
		case 6:
			speed = 10f;				//カメラスピード
			maxXLimit = 52f;					//X限界座標 max
			minXLimit = 10f;					//X限界座標 min
			maxZLimit = 74f;					//Z限界座標 max
			minZLimit = 35f;					//Z限界座標 min
			break;
		case 7:
			speed = 10f;				//カメラスピード
			maxXLimit = 38f;					//X限界座標 max
			minXLimit = 10f;					//X限界座標 min
			maxZLimit = 71f;					//Z限界座標 max
			minZLimit = 35f;					//Z限界座標 min
			break;
		case 8:
			speed = 10f;				//カメラスピード
			maxXLimit = 70f;					//X限界座標 max
			minXLimit = 10f;					//X限界座標 min
			maxZLimit = 43f;					//Z限界座標 max
			minZLimit = 35f;					//Z限界座標 min
			break;
		case 9:
			speed = 10f;				//カメラスピード
			maxXLimit = 38f;					//X限界座標 max
			minXLimit = 10f;					//X限界座標 min
			maxZLimit = 71f;					//Z限界座標 max
			minZLimit = 35f;					//Z限界座標 min
			break;
		case 10:
			speed = 10f;				//カメラスピード
			maxXLimit = 50f;					//X限界座標 max
			minXLimit = 10f;					//X限界座標 min
			maxZLimit = 71f;					//Z限界座標 max
			minZLimit = 34f;					//Z限界座標 min
			break;
		case 11:
			speed = 10f;				//カメラスピード
			maxXLimit = 32f;					//X限界座標 max
			minXLimit = 10f;					//X限界座標 min
			maxZLimit = 90f;					//Z限界座標 max
			minZLimit = 35f;					//Z限界座標 min
			break;
		case 12:
			speed = 10f;				//カメラスピード
			maxXLimit = 52f;					//X限界座標 max
			minXLimit = 10f;					//X限界座標 min
			maxZLimit = 74f;					//Z限界座標 max
			minZLimit = 35f;					//Z限界座標 min
			break;
		}
	}

	//ステージの制限ポジション
	void StageLimit() {
		//座標制限
		if(trans.position.x > maxXLimit) {
			transform.position = new Vector3(maxXLimit, transform.position.y, transform.position.z);
		}

		//座標制限
		if(trans.position.x < minXLimit) {
			transform.position = new Vector3(minXLimit, transform.position.y, transform.position.z);
		}
		//座標制限
		if(trans.position.z < minZLimit) {
			transform.position = new Vector3(transform.position.x, transform.position.y, minZLimit);
		}
		//座標制限
		if(trans.position.z > maxZLimit) {
			transform.position = new Vector3(transform.position.x, transform.position.y, maxZLimit);
		}
	}
	//----ドラッガーの状態を返す----
	public void DragState(bool bDr) {

		// Clearing the stored touches makes panning set a new anchor after a drag ends.
		oldTouchPositions[0] = null;
		oldTouchPositions[1] = null;
		isDrag = bDr;
	}
	//---------------------------------
}
