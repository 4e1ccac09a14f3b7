using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// An interface for client request CreateBannerView, LoadAd, ShowBannerView,
    /// HideBannerView, and DestroyBannerView from the  native implementation of the
    /// Google Mobile Ads plugin for Unity.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// Creates a Google Mobile Ads BannerView.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Loads an ad using the passed in ad request.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows the BannerView on the screen.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides the BannerView from the screen.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys the BannerView and releases any resources associated with it.
        /// </summary>
        void DestroyBannerView();
    }
}
