namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary> Defines the interface that needs to be implemented by a banner view client. </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        /// <summary> Creates and loads a banner ad view. </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary> Loads an ad on the banner view. </summary>
        void LoadAd(AdRequest request);

        /// <summary> Shows the banner on the UI view. </summary>
        void ShowBannerView();

        /// <summary> Hides the banner on the UI view. </summary>
        void HideBannerView();

        /// <summary> Destroys and cleans a banner ad view. </summary>
        void DestroyBannerView();
    }
}
