/*
 * Keeps this object's forward axis opposite the "Main Camera" forward each frame, reassigning it
 * only when that direction has changed since the previous frame.
 */
using UnityEngine;

public class HpBarRotation : MonoBehaviour {
    Transform trans;
    GameObject mainCamera;
    Vector3 oldRot = Vector3.zero;

    void Start () {
        trans = transform;
        mainCamera = GameObject.Find("Main Camera");
    }

    void Update ()
	{
        if(oldRot != -mainCamera.transform.forward)
		{
            trans.forward = -mainCamera.transform.forward;
        }

        oldRot = -mainCamera.transform.forward;
    }
}
