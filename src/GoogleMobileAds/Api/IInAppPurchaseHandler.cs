namespace GoogleMobileAds.Api
{
    /// <summary> The interface that needs to be implemented to invoke callback actions when an
    /// in-app purchase is made by the user. </summary>
    public interface IInAppPurchaseHandler
    {
        /// <summary> This method is invoked after a successful in-app purchase takes place. </summary>
        /// <param name="result">The result object on which FinishPurchase can be called to resume
        /// the ad flow after a purchase is complete.</param>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary> This property should be initialized with a valid android public key available
        /// in the developer console. </summary>
        string AndroidPublicKey { get; }

        /// <summary> This method should return true if the sku passed is valid and can be charged
        /// to the user. </summary>
        bool IsValidPurchase(string sku);
    }
}
