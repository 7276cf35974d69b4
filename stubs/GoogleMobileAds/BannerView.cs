// Stands in for the mobile ads SDK (GoogleMobileAds.Api): a banner. As with the SDK, a banner
// appears once loaded unless hidden, so the game hides it where no banner belongs.
using System;
using StandIn;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        bool loaded;
        bool visible = true;
        bool destroyed;

        /// <summary>
        /// position is an AdPosition, an enum the game declares in src/GoogleMobileAds/Api, which
        /// this assembly cannot see; an enum value passes as Enum.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, Enum position)
        {
        }

        /// <summary>
        /// The load succeeds; a banner not hidden then shows.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            if (destroyed)
            {
                return;
            }
            loaded = true;
            if (visible)
            {
                Recorded.Add("ad", "banner shown");
            }
        }

        public void Show()
        {
            visible = true;
            if (loaded && !destroyed)
            {
                Recorded.Add("ad", "banner shown");
            }
        }

        public void Hide()
        {
            visible = false;
            if (loaded && !destroyed)
            {
                Recorded.Add("ad", "banner hidden");
            }
        }

        /// <summary>
        /// Removes the banner for good; a banner on screen disappears.
        /// </summary>
        public void Destroy()
        {
            if (loaded && visible && !destroyed)
            {
                Recorded.Add("ad", "banner hidden");
            }
            destroyed = true;
            loaded = false;
        }
    }
}
