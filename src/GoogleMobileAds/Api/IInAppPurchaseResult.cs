namespace GoogleMobileAds.Api
{
    /// <summary> This object describes the status of an in app purchase and contains methods to
    /// either resume or cancel the current ad flow.</summary>
    public interface IInAppPurchaseResult
    {
        /// <summary> Returns the product id assocaited with the in-app purchase. </summary>
        string ProductId { get; }

        /// <summary> Resumes the ad flow briefly moved to the background when an in-app purchase
        /// flow is triggered. </summary>
        void FinishPurchase();
    }
}
