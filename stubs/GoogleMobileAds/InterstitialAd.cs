// Stands in for the mobile ads SDK (GoogleMobileAds.Api): a full-screen ad, shown once per load.
using System;
using StandIn;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        bool loaded;
        bool destroyed;

        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
        }

        /// <summary>
        /// The load succeeds at once.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            if (!destroyed)
            {
                loaded = true;
            }
        }

        public bool IsLoaded()
        {
            return loaded && !destroyed;
        }

        /// <summary>
        /// Shows the loaded ad: OnAdOpening, then OnAdClosed when the player closes it. It is no
        /// longer loaded after. Does nothing when not loaded.
        /// </summary>
        public void Show()
        {
            if (!IsLoaded())
            {
                return;
            }
            loaded = false;
            Recorded.Add("ad", "interstitial shown");
            if (OnAdOpening != null)
            {
                OnAdOpening(this, EventArgs.Empty);
            }
            if (OnAdClosed != null)
            {
                OnAdClosed(this, EventArgs.Empty);
            }
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }
    }
}
