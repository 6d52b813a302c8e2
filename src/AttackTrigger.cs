using UnityEngine;

public class AttackTrigger : MonoBehaviour {

	//敵システム
	private EnemySystem eneSys;

	// Use this for initialization
	void Start () {
		// Needs an EnemySystem on the parent; without one, every trigger hit is ignored.
		eneSys = transform.parent.GetComponent<EnemySystem> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	} 

	//衝突
	void OnTriggerEnter (Collider collider) {
		if(eneSys != null) 
			eneSys.OnTrigEnt (collider);
	}

	//衝突
	void OnTriggerExit (Collider collider) {
		if(eneSys != null) 
			eneSys.OnTrigExt (collider);
	}
}
