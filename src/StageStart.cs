using UnityEngine;

public class StageStart : MonoBehaviour
{
    public GameObject stageBase;      //StageBase

    // Use this for initialization
    void Start()
    {
        // Leaving the field unassigned skips activation instead of throwing.
        if (stageBase != null)
        {
            stageBase.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
