using UnityEngine;

public class PhoneSystem : MonoBehaviour {
    // Use this for initialization
    void Start () {
        // Kept across scene loads, so the frame rate and back-button settings hold in every scene.
        DontDestroyOnLoad(this);
    }
	
	// Update is called once per frame
	void Update () {
        Application.targetFrameRate = 30;
        QualitySettings.vSyncCount = 0;
        //androidの戻るボタン
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            // On Android the back key quits the game at once.
            Application.Quit();
            return;
        }
    }
}
