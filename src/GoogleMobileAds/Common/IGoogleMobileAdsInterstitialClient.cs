using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// An interface for client request CreateInterstitialAd, LoadAd, IsLoaded, ShowInterstitial,
    /// and DestroyInterstitial from the native implementation of the GoogleMobileAds Unity plugin.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        /// <summary>
        /// Creates a Google Mobile Ads InterstitialAd.
        /// </summary>
        void CreateInterstitialAd(string adUnitId);

        /// <summary>
        /// Loads an ad using the passed in ad request.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Returns if an InterstitialAd has loaded.
        /// </summary>
        bool IsLoaded();

        /// <summary>
        /// Shows the InterstitialAd on the screen.
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        /// Destroys the InterstitialAd and releases any resources associated with it.
        /// </summary>
        void DestroyInterstitial();
    }
}
