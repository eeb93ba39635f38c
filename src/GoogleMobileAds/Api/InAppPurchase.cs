namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the gender. This can be set on <see cref="AdRequest.Builder"/>.
    /// </summary>
    public enum Gender
    {
        Unknown = 0,
        Male = 1,
        Female = 2
    }

    /// <summary>
    /// Defines a callback handling in-app purchases from ads.
    ///
    /// When using mediation, you must call SetInAppPurchaseHandler on an adapter that supports
    /// in-app purchases.
    ///
    /// <code>
    /// interstitial.SetInAppPurchaseHandler(new MyInAppPurchaseHandler()
    /// </code>
    /// </summary>
    public interface IInAppPurchaseHandler
    {
       /// <summary>
        /// Process the result from an in-app purchase triggered by the ad. If there are multiple
        /// ad networks in an app and mediation is being used, the method may be called from any
        /// of those networks. It may also be called multiple times if multiple networks have
        /// initiated in-app purchases.
        /// </summary>
        /// <param name="result">The result of the in-app purchase the user has instantiated.</param>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Returns whether a sku represents a valid purchase.
        /// </summary>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Returns the public key to use when verifing the signature in Android.
        ///
        /// For more documentation, see
        /// https://developer.android.com/google/play/billing/billing_best_practices.html
        /// </summary>
        string AndroidPublicKey { get; }
    }

    /// <summary>
    /// Defines the result passed to an in-app purchase handler.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Finishes a purchase.  You should call this once your purchase has been completed.
        /// </summary>
        void FinishPurchase();

        /// <summary>
        /// Returns the product id for this purchase.
        /// </summary>
        string ProductId { get; }
    }
}
