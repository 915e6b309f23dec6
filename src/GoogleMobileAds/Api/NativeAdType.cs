namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Defines native ad types.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Google's custom native template.
        /// </summary>
        CustomTemplate,
    };
}
