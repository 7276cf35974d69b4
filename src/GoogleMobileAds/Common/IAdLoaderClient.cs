using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // This interface is required so that mock implementations can be substituted during testing.
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Called when an ad request failed.  Note that this delegate is invoked on a background thread
        /// so Unity methods are not accessible from the handlers (e.g. |transform| property lookups).
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Called when a custom native template ad has loaded.  Note that this delegate is invoked on
        /// a background thread so Unity methods are not accessible from the handlers (e.g. |transform|
        /// property lookups).
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Outcomes are reported through the events above rather than returned, so subscribe before
        /// calling LoadAd or an early callback can be missed.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
