namespace GoogleMobileAds.Common
{
    /// <summary>
    /// A listener interface for which plugin clients can receive ad event callbacks from the
    /// GoogleMobileAds native Android and iOS implementations.
    /// </summary>
    internal interface IAdListener
    {
        /// <summary>
        /// Called when an ad is received.
        /// </summary>
        void FireAdLoaded();

        /// <summary>
        /// Called when an ad request failed.
        /// </summary>
        void FireAdFailedToLoad(string message);

        /// <summary>
        /// Called when an ad is clicked.
        /// </summary>
        void FireAdOpened();

        /// <summary>
        /// Called when the user is about to leave the application.
        /// </summary>
        void FireAdClosing();

        /// <summary>
        /// Called when the user returned from the app after an ad has been clicked.
        /// </summary>
        void FireAdClosed();

        /// <summary>
        /// Called when the user has left the app.
        /// </summary>
        void FireAdLeftApplication();
    }
}
