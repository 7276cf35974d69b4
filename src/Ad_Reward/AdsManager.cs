/*
 * Lazy singleton that fronts AdMob for the game and tracks a 90-second cooldown between rewarded
 * videos. RequestAd must run before the other methods, because adMob is created only there.
 * ShowRewardAd stores the caller's close callback and the quest flag. AdMob then calls
 * ProvideReward and ClosedRewardAd from its events, and these grant coins and start the cooldown
 * only for non-quest rewards.
 */
using System;
using UnityEngine;
using Ad_Reward;

public class AdsManager {
    static AdsManager _instance = null;
    public static AdsManager instance {
        get {
            if (_instance == null) {
                _instance = new AdsManager ();
            }
            return _instance;
        }
    }

    private bool b_requestAd = false;

    AdMob adMob;
    RewardData rewardData = new RewardData ();

    public AdsManager() {}
    private event vv_Handler closedRewardAdHandler;

    // 각 광고 저장소에서 광고 불러오기 실행
    public void RequestAd () {
        // Keeps a second AdMob from being created and its ad events from being subscribed again.
        if (b_requestAd) {
            return;
        }

        b_requestAd = true;

        adMob = new AdMob ();
        adMob.RequestAd ();

        rewardData.b_canShow = true;
        rewardData.lastWatch_dateTime = DateTime.Now;
    }

    public void ShowBanner () {
        if (!UserData.IsBuyRemoveAdProduct()) {
            adMob.ShowBanner ();
        }
    }

    public void HideBanner () {
        if (!UserData.IsBuyRemoveAdProduct()) {
            adMob.HideBanner ();
        }
    }

    public void ShowInterstitialAd () {
        if (!UserData.IsBuyRemoveAdProduct()) {
            adMob.ShowInterstitialAd ();
        }
    }

    public void ShowRewardAd (vv_Handler closeRewardAdHandler, bool b_isQuestReward = false) {
        // Replaces any earlier callback, so only the latest caller is told when the ad closes.
        closedRewardAdHandler = closeRewardAdHandler;

        rewardData.b_isQuestReward = b_isQuestReward;

        adMob.ShowRewardBasedVideo ();
    }

    public void ProvideReward(int amount) {
        if(!rewardData.b_isQuestReward)
            UserData.coin += amount;
    }

    public void ClosedRewardAd() {
        if (!rewardData.b_isQuestReward) {
            rewardData.b_canShow = false;
            rewardData.lastWatch_dateTime = DateTime.Now;
        }

        // The flag is cleared before the callback, so the next reward defaults to a coin reward.
        rewardData.b_isQuestReward = false;
        closedRewardAdHandler ();
    }

    public void RemoveAd () {
        adMob.RemoveAd ();
    }

    public bool IsLoadedRewardVideo () {
        return adMob.IsLoadedRewardBasedVideo ();
    }

    public void RequestRewardVideo () {
        adMob.RequestRewardBasedVideo ();
    }

    public bool CanShowRewardVideo () {
        return rewardData.b_canShow;
    }

    public float GetRemainTimeRate () {
        return rewardData.GetRemainTimeRate ();
    }

    public string GetRemainTimeUntilCanShowRewardVideo () {
        return rewardData.GetRemainTimeUntilCanShow ();
    }
}

namespace Ad_Reward {
	/// <summary>
	/// A mutable struct held in a non-readonly field, so calls through AdsManager update the stored
	/// copy.
	/// </summary>
	struct RewardData {
		public bool b_isQuestReward;

		public bool b_canShow;

		public const float COOLTIME = 90;
		public float remainTimeUntilCanShow;
		public DateTime lastWatch_dateTime;

		public float GetRemainTimeRate () {
			// Reads the value stored by the last GetRemainTimeUntilCanShow call, not the live
			// time. For example, 60 s remaining gives 60 / 90 ≈ 0.67.
			return (remainTimeUntilCanShow / COOLTIME);
		}

		public string GetRemainTimeUntilCanShow () {
			TimeSpan timeSpan = DateTime.Now - lastWatch_dateTime;

			// Example: 30 s after the last watch the remaining time is 60 and the result is
			// "01:00". Past 90 s the flag turns true and the result is "00:00".
			if (timeSpan.TotalSeconds > COOLTIME) {
				b_canShow = true;
				remainTimeUntilCanShow = 0;
			}
			else {
				remainTimeUntilCanShow = COOLTIME - (float)timeSpan.TotalSeconds;
			}

			timeSpan = new TimeSpan (0, 0, (int)remainTimeUntilCanShow);

			return string.Format ("{0:00}:{1:00}", timeSpan.Minutes, timeSpan.Seconds);
		}
	};
}
