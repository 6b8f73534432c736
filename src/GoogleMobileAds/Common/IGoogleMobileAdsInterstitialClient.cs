namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary> Defines the interface that needs to be implemented by an interstitial ad client.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        /// <summary> Creates an interstitial ad. </summary>
        void CreateInterstitialAd(string adUnitId);

        /// <summary> Sets listener that listens for in-app purchases. </summary>
        void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey);

        /// <summary> Loads an ad on an interstitial. </summary>
        void LoadAd(AdRequest request);

        /// <summary> Returns whether the interstitial has loaded. </summary>
        bool IsLoaded();

        /// <summary> Shows an interstitial on the UI view. </summary>
        void ShowInterstitial();

        /// <summary> Destroys and cleans an interstitial ad.</summary>
        void DestroyInterstitial();
    }
}
