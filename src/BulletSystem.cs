/*
 * A projectile whose effect depends on the integer bulletType. When it enters a trigger, it sends
 * damage or ailment messages to objects tagged "Enemy" through SendMessage, each carrying
 * effOffensivePower. Types 2 and 7 instead spawn the Explosion prefab loaded from Resources and
 * hand it this bullet's power. Types 3 and 4 switch off a SphereCollider after a short delay,
 * which limits how long they can hit.
 */
using UnityEngine;
using System.Collections;

public class BulletSystem : MonoBehaviour {

	//弾のタイプ                                                                      
	//1:毒系, 2,3:爆発系, 4:貫通攻撃, 5:戦力ダウン, 6:麻痺状態, 7:お邪魔状態攻撃, 8:火傷状態,
	public int bulletType;

	private Transform trans;
	//エフェクトObj
	private GameObject effectObj;

	//誘爆特殊弾の生成Obj
	[HideInInspector]
	public GameObject expObj;
	//エフェクトの攻撃力
	private float effOffensivePower;


	//お邪魔ミサイルの時のTarget
	[HideInInspector]
	public GameObject targetObj; 


	//１度しか判定しない用
	private bool oneShot;

	// Use this for initialization
	void Start () {
		//エフェクトの読み込み
		trans = transform;
		// Only the types that reach Explosive load the prefab; for every other type effectObj
		// stays null.
		if (bulletType == 2 || bulletType == 7) {
			effectObj = Resources.Load ("Effect/Explosion") as GameObject;
		}
		if (bulletType == 3) {
			// The coroutine reads expObj after 0.1 s, so expObj must be assigned before then.
			// Explosive does this for the object it spawns.
			StartCoroutine ("DestroyCollidExplosion");
		}
		if (bulletType == 4) {
			StartCoroutine ("DestroyCollidSpurt");
		}
	}

	// Update is called once per frame
	void Update () { 
		if (bulletType == 7) {
			if (targetObj != null) {

			}
		}
	}

	//爆発系攻撃時
	void Explosive(Collider other) {
		//１度しか判定しない
		if (oneShot) {
			// Destroy takes effect only at the end of the frame, so without this flag a second
			// overlap in the same frame would spawn another explosion.
			return;
		} 
		if (other.transform.tag == "Enemy" || other.transform.tag == "Terrain") {
			//爆発Obj生成
			GameObject obj = Instantiate (effectObj, trans.position, Quaternion.identity) as GameObject;
			//指定時間で削除
			Destroy (obj, 5.0f);
			//攻撃力など
			BulletSystem bulSys = obj.GetComponent<BulletSystem> ();
			// The spawned explosion inherits this bullet's power, so SetOffensivePower must be
			// called on the bullet before it hits anything.
			bulSys.SetOffensivePower (effOffensivePower);

			//誘爆系用の爆発保存
			bulSys.expObj = obj;

			//弾削除
			Destroy (this.gameObject);
			oneShot = true;
		}
	}

	//衝突時
	void OnTriggerEnter (Collider other) {
		//爆発系
		if (bulletType == 2 || bulletType == 7) { Explosive (other); } 
		//誘爆系攻撃
		if (bulletType == 3 || bulletType == 4) {
			if (other.transform.tag == "Enemy") {
				Debug.Log ("Ex ");
				other.SendMessage ("EnemyDamaged", effOffensivePower);
			}
		}
		//麻痺状態攻撃(バイク)
		if (bulletType == 6) {
			if (other.transform.tag == "Enemy") {
				other.SendMessage ("EnemyDamaged", effOffensivePower);
				//バイクの麻痺コルーチンでの実践
				other.SendMessage ("Setparalysis", effOffensivePower);

				// Each ailment branch sends its own code with AppAilmentAttacks: 3 here, 2 for
				// type 1, 1 for type 8 and 4 for type 5.
				other.SendMessage ("AppAilmentAttacks", 3);
				//弾削除
				Destroy (this.gameObject);
			}
		}
		//戦力ダウン攻撃他
		if (bulletType == 1 || bulletType == 8) {
			if (other.transform.tag == "Enemy") {
				if (bulletType == 1) {
					other.SendMessage ("SetPoison", effOffensivePower);
					other.SendMessage ("AppAilmentAttacks", 2);
				} else {
					other.SendMessage ("SetBurn", effOffensivePower);
					other.SendMessage ("AppAilmentAttacks", 1);
				}
			}
		}
		//戦力ダウン攻撃
		if (bulletType == 5) {
			if (other.transform.tag == "Enemy") {
				other.SendMessage ("SetWealth", effOffensivePower);
				other.SendMessage ("AppAilmentAttacks", 4);
			}
		}
	}

	//誘爆系攻撃当たり判定
	IEnumerator DestroyCollidExplosion () {
		Debug.Log ("StartCoroutine");
		yield return new WaitForSeconds (0.1f);   //0.1秒待つ
		SphereCollider Collid = expObj.GetComponent<SphereCollider> ();
		Collid.enabled = false;
		Debug.Log ("EndCoroutine");
	}

	//貫通攻撃当たり判定
	IEnumerator DestroyCollidSpurt () {
		Debug.Log ("StartCoroutine Spurt");
		yield return new WaitForSeconds (0.6f);   //0.6秒待つ 
		SphereCollider Collid = trans.GetComponent<SphereCollider> ();
		Collid.enabled = false;
		Debug.Log ("EndCoroutine Spurt");
	}

	//------弾の攻撃力を設定をする関数---------
	public void SetOffensivePower(float power) {
		effOffensivePower = power;
	}
}
