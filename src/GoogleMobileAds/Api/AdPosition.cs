namespace GoogleMobileAds.Api
{
    // Positions for placement of an ad.
    public enum AdPosition
    {
        /// <summary>
        /// These presets are the alternative to explicit x, y coordinates when creating a view.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
