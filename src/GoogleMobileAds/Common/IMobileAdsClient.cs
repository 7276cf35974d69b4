using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface IMobileAdsClient
    {
        void Initialize(string appId);

        // Sets the application's volume.
        void SetApplicationVolume(float volume);

        // Mutes or unmutes your app.
        void SetApplicationMuted(bool muted);

        /// <summary>
        /// Controls whether the app pauses while in the background on iOS.
        /// </summary>
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
