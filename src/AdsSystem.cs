using UnityEngine;

public class AdsSystem : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
        UnityEngine.Advertisements.Advertisement.Initialize("YOUR_GAME_ID");
    }

    // Update is called once per frame
    void Update()
    {
   
    }
    public void VideoPlay()
    {
        // Show only when an ad is loaded; otherwise the request is silently dropped.
        if (UnityEngine.Advertisements.Advertisement.IsReady())
        {
            UnityEngine.Advertisements.Advertisement.Show();
        }
    }
}
