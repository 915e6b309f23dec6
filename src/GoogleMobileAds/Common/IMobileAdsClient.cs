namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interface for MobileAds client.
    /// </summary>
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Initialize Google Mobile Ads SDK.
        /// </summary>
        void Initialize(string appId);

        /// <summary>
        /// Sets the application volume. This is a value between 0.0f (silent) and 
        /// 1.0f (full volume) where 1.0 represents full volume relative to the current device volume.
        /// </summary>
        /// <param name="volume">Volume.</param>
        void SetApplicationVolume(float volume);

        /// <summary>
        /// Mutes the application volume.
        /// </summary>
        /// <param name="muted">If set to <c>true</c> muted.</param>
        void SetApplicationMuted(bool muted);

        /// <summary>
        /// Pause app on entering background in iOS.
        /// </summary>
        /// <param name="pause">Whether to pause app background.</param>
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
