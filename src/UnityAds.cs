using UnityEngine;
using UnityEngine.Advertisements;
public class UnityAds : MonoBehaviour
{
    void OnEnable()
    {
        // Skips setup on platforms without ad support, so ads are never initialized there.
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize("YOUR_GAME_ID", false);
        }

    }

    // Update is called once per frame
    void Update () {
	
	}

}
