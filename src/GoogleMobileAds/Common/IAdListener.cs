namespace GoogleMobileAds.Common
{
    /// <summary> This interface can be used to invoke various events in an IAdClient. </summary>
    internal interface IAdListener
    {
        /// <summary>
        /// Each Fire method raises the matching ad lifecycle event.
        /// </summary>
        void FireAdLoaded();

        void FireAdFailedToLoad(string message);

        void FireAdOpened();

        void FireAdClosing();

        void FireAdClosed();

        void FireAdLeftApplication();
    }
}
