namespace GoogleMobileAds.Api
{
    /// <summary> Enumerates the genders used by Mobile Ads SDK. </summary>
    public enum Gender
    {
        /// <summary>
        /// Fixed numbers; values are passed as ints, so keep them.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
