namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    /// <summary> Describes the listener to be triggered when an in-app purchase is made. </summary>
    internal interface IInAppPurchaseListener
    {
        /// <summary>
        /// Forwards a finished purchase to the handler; FireIsValidPurchase asks whether a SKU may
        /// be charged.
        /// </summary>
        void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);

        bool FireIsValidPurchase(string sku);
    }
}
