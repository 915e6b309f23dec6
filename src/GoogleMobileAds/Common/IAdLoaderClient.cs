namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;
#if UNITY_IOS || UNITY_ANDROID
    using UnityEngine;
#endif

    /// <summary>
    /// AdLoader client interface for native ads.
    /// </summary>
    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Loads the ad loader with an ad request.
        /// </summary>        
        void LoadAd(AdRequest request);
    }
}
