namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Corresponds to requester-provided gender information, used to refine ad targeting.
    /// </summary>
    public enum Gender
    {
        Unknown,
        /// <summary>
        /// Gender value for a male user.
        /// </summary>
        Male,
        Female
    }
}
