using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Interstitial ad on the camera tagged MainCamera; loaded on Start, shown by InterAdView.
/// </summary>
public class AdTypeInterstitial : MonoBehaviour
{
    [SerializeField]
    private string adUnitId;

    private InterstitialAd interstitial;

    void Start()
    {
        interstitial = new InterstitialAd(adUnitId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void InterAdView()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
}
