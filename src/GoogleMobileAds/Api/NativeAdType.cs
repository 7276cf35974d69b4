namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An AdType that represents a native ad.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Represents a custom native template ad.
        /// </summary>
        CustomTemplate,
    }
}
