/*
 * Shows an interstitial ad on request: adsshow sets a static flag, and the next Update on this
 * persistent object shows the loaded ad and loads another.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobScript : MonoBehaviour
{
    private InterstitialAd interstitial;
    /// <summary>
    /// Update clears this after one attempt, even when no ad was ready.
    /// </summary>
    public static bool showAd = false;

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject); 
        RequestInterstitial();
    }

    // Update is called once per frame
    void Update()
    {

        if (showAd == true)
        {
            showInterstitial();
            showAd = false;
        }
    }
    public static void adsshow()
    {
        showAd = true;
    }

    private void RequestInterstitial()
    {
        String interstitialid = "ca-app-pub-0000000000000000/0000000000";
        // Destroys the previous ad before replacing it.
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        interstitial = new InterstitialAd(interstitialid);

        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    private void showInterstitial()
    {
        // Without a loaded ad, the request is dropped, not retried.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            RequestInterstitial();
        }
    }

}
