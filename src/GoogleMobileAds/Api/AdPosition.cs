namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Corresponds to the positions a BannerView can anchor on screen.
    /// </summary>
    public enum AdPosition
    {
        Top,
        Bottom,
        /// <summary>
        /// Anchors the banner in the top-left corner.
        /// </summary>
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
