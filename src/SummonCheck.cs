/*
 * Reports placement blocking to the SummonSystem on the main camera: while this trigger overlaps a
 * Tower, Enemy or StageObj collider, summoning is disabled, and it is re-enabled when one of them
 * leaves.
 */
using UnityEngine;

public class SummonCheck : MonoBehaviour {

    SummonSystem sumSys;
	// Use this for initialization
	void Start () {
        GameObject camEffObj = GameObject.Find("Main Camera");
        sumSys = camEffObj.GetComponent<SummonSystem>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerStay(Collider collider)
    {
        if (collider.transform.tag == "Tower" || collider.transform.tag == "Enemy" || collider.transform.tag == "StageObj")
        {
            Debug.Log("hit Tower");
            sumSys.CheckSummon(false);
        }
    }
    /// <summary>
    /// Leaving one blocker re-enables summoning even if another still overlaps, until the next
    /// OnTriggerStay disables it again.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.transform.tag == "Tower" || other.transform.tag == "Enemy" || other.transform.tag == "StageObj")
        {
            Debug.Log("Exit Tower");
            sumSys.CheckSummon(true);
        }
    }
}
