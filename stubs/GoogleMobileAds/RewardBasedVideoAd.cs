// Stands in for the mobile ads SDK (GoogleMobileAds.Api): the shared reward video. Its one
// setting is rewardAmount, the amount each watched video grants.
using System;
using StandIn;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        /// <summary>
        /// The stand-in's one setting: the amount a watched video grants. 2 by default, as the
        /// game's free-coin product is "coin_02_ad".
        /// </summary>
        public static double rewardAmount = 2;

        public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();

        bool loaded;

        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        RewardBasedVideoAd()
        {
        }

        /// <summary>
        /// For tests: a new shared instance, with no handlers and nothing loaded, and rewardAmount
        /// back to 2.
        /// </summary>
        public static void Reset()
        {
            Instance = new RewardBasedVideoAd();
            rewardAmount = 2;
        }

        /// <summary>
        /// The load succeeds at once.
        /// </summary>
        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>
        /// Plays the loaded video to its end: OnAdOpening, OnAdRewarded with rewardAmount, then
        /// OnAdClosed. It is not loaded again until LoadAd. Does nothing when not loaded.
        /// </summary>
        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Recorded.Add("ad", "reward video shown");
            if (OnAdOpening != null)
            {
                OnAdOpening(this, EventArgs.Empty);
            }
            if (OnAdRewarded != null)
            {
                OnAdRewarded(this, new Reward { Type = "coin", Amount = rewardAmount });
            }
            if (OnAdClosed != null)
            {
                OnAdClosed(this, EventArgs.Empty);
            }
        }
    }
}
