namespace GoogleMobileAds.Api
{
    /// <summary> Enumerates the positions available for banner views. </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Screen positions a banner can use.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
