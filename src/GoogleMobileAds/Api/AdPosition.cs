namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Adposition specified where a BannerView is placed on the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Places the BannerView at the top of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// Places the BannerView at the bottom of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// Places the BannerView at the top left of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Places the BannerView at the top right of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// Places the BannerView at the bottom left of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Places the BannerView at the bottom right of the screen.
        /// </summary>
        BottomRight,

        /// <summary>
        /// Places the BannerView at the center of the screen.
        /// </summary>
        Center
    };
}
