/*
 * Wraps the Google Mobile Ads banner, interstitial and rewarded video for the game. RequestAd is
 * the entry point. It reads the stored GDPR consent into m_allowPersonalizedAds, which every
 * request builder checks. It loads the banner and interstitial only when the remove-ads product is
 * not owned, and it always hooks and loads the rewarded video. Open and close callbacks pause and
 * resume the game through Time.timeScale. Rewarded-video callbacks forward the reward and the
 * close to AdsManager.instance and then reload, so another ad is ready.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMob {
    BannerView bannerView;
    InterstitialAd interstitial;
    RewardBasedVideoAd rewardBasedVideo;

    /// <summary>
    /// Set in RequestAd. When false, each request builder adds the npa extra, so the ad request is
    /// marked non-personalized.
    /// </summary>
    bool m_allowPersonalizedAds;

    public AdMob () { }

    public void RequestAd () {
        string storedConsent = PlayerPrefs.GetString ("GDPR");

        // An empty value, meaning no stored choice, counts as consent. Any value other than empty,
        // YES or NO leaves the flag unchanged, which is false on a fresh instance.
        if (storedConsent.Equals (string.Empty) || storedConsent.Equals ("YES")) {
            m_allowPersonalizedAds = true;
        }
        else if (storedConsent.Equals ("NO")) {
            m_allowPersonalizedAds = false;
        }

        if (!UserData.IsBuyRemoveAdProduct()) {
            RequestBanner ();
            RequestInterstitial ();
        }

        // The rewarded video is set up whether or not remove-ads was bought. Handlers are added to
        // the shared Instance on every call, so a second RequestAd would fire each callback twice;
        // AdsManager calls it only once.
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        rewardBasedVideo.OnAdOpening += RewardBasedVideo_OnAdOpening;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;

        RequestRewardBasedVideo ();
    }

    void RequestTestBanner () {
        string adUnitId = "ca-app-pub-3940256099942544/6300978111";

        bannerView = new BannerView (adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

        AdRequest request = null;
        if (m_allowPersonalizedAds) {
            request = new AdRequest.Builder().Build();
        }
        else {
            request = new AdRequest.Builder().AddExtra("npa", "1").Build();
        }

        bannerView.LoadAd (request);
    }

    void RequestBanner () {
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

        AdRequest request = null;
        if (m_allowPersonalizedAds) {
            request = new AdRequest.Builder().Build();
        }
        else {
            request = new AdRequest.Builder().AddExtra("npa", "1").Build();
        }

        bannerView.LoadAd(request);
    }

    /// <summary>
    /// Only the banner and interstitial are torn down, so the rewarded video stays usable. Nulling
    /// the fields makes ShowBanner, HideBanner and ShowInterstitialAd do nothing afterwards.
    /// </summary>
    public void RemoveAd () {
        if (bannerView != null) {
            bannerView.Destroy ();
            bannerView = null;
        }

        if(interstitial != null) {
            interstitial.Destroy ();
            interstitial = null;
        }
    }

    public void ShowBanner () {
        if (bannerView != null) {
            bannerView.Show ();
        }
    }

    public void HideBanner () {
        if (bannerView != null) {
            bannerView.Hide ();
        }
    }

    void RequestTestInterstitial () {
        string adUnitId = "ca-app-pub-3940256099942544/1033173712";

        interstitial = new InterstitialAd (adUnitId);

        interstitial.OnAdOpening += Interstitial_OnAdOpening;

        interstitial.OnAdClosed += Interstitial_OnAdClosed;

        AdRequest request = null;
        if (m_allowPersonalizedAds) {
            request = new AdRequest.Builder().Build();
        }
        else {
            request = new AdRequest.Builder().AddExtra("npa", "1").Build();
        }

        interstitial.LoadAd(request);
    }

    void RequestInterstitial () {
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

        interstitial = new InterstitialAd (adUnitId);

        interstitial.OnAdOpening += Interstitial_OnAdOpening;

        interstitial.OnAdClosed += Interstitial_OnAdClosed;

        AdRequest request = null;
        if (m_allowPersonalizedAds) {
            request = new AdRequest.Builder().Build();
        }
        else {
            request = new AdRequest.Builder().AddExtra("npa", "1").Build();
        }

        interstitial.LoadAd(request);
    }

    void Interstitial_OnAdOpening (object sender, EventArgs e) {
        // Setting timeScale to 0 stops scaled-time updates while the ad covers the game.
        Time.timeScale = 0;
    }

    void Interstitial_OnAdClosed (object sender, EventArgs e) {
        Time.timeScale = 1;

        // The shown interstitial is released and a new one is requested, so the next
        // ShowInterstitialAd call has a loaded ad.
        interstitial.Destroy ();
        RequestInterstitial ();
    }

    public void ShowInterstitialAd () {
        // If the ad has not finished loading, nothing happens and the call is not queued.
        if (interstitial != null && interstitial.IsLoaded ()) {
            interstitial.Show ();
        }
    }

    void RequestTestRewardBasedVideo () {
        string adUnitId = "ca-app-pub-3940256099942544/5224354917";

        AdRequest request = null;
        if (m_allowPersonalizedAds) {
            request = new AdRequest.Builder().Build();
        }
        else {
            request = new AdRequest.Builder().AddExtra("npa", "1").Build();
        }

        rewardBasedVideo.LoadAd(request, adUnitId);
    }

    public void RequestRewardBasedVideo () {
        string adUnitId = "YOUR_REWARDED_AD_UNIT_ID";

        AdRequest request = null;
        if (m_allowPersonalizedAds) {
            request = new AdRequest.Builder().Build();
        }
        else {
            request = new AdRequest.Builder().AddExtra("npa", "1").Build();
        }

        rewardBasedVideo.LoadAd(request, adUnitId);
    }

    void RewardBasedVideo_OnAdOpening (object sender, EventArgs e) {
        Time.timeScale = 0;

        // Only the channels the player has enabled are muted. The close handler reads the same
        // UserData flags, so it turns exactly those channels back on.
        if (UserData.onBgm) {
            AudioManager.instance.OnBgm (false);
        }
        if (UserData.onEffect) {
            AudioManager.instance.OnEffect (false);
        }

    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args) {
        // The amount is truncated to int. AdsManager decides whether coins are actually granted.
        AdsManager.instance.ProvideReward((int)args.Amount);
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args) {
        Time.timeScale = 1;

        // AdsManager is notified before the reload, so its cooldown and the caller's callback run
        // first.
        AdsManager.instance.ClosedRewardAd();
        RequestRewardBasedVideo();

        if (UserData.onBgm) {
            AudioManager.instance.OnBgm (true);
        }
        if (UserData.onEffect) {
            AudioManager.instance.OnEffect (true);
        }
    }

    public bool IsLoadedRewardBasedVideo () {
        // RequestAd must have run first, because rewardBasedVideo is only assigned there.
        return rewardBasedVideo.IsLoaded ();
    }

    public void ShowRewardBasedVideo () {
        if (rewardBasedVideo.IsLoaded ()) {
            rewardBasedVideo.Show ();
        }
    }
}
