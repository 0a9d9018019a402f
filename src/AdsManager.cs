using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class AdsManager : MonoBehaviour
{
    // ad unit ids are set in the inspector.
    public string interstitialAdUnitId;
    public string rewardedAdUnitId;
    InterstitialAd interstitial;
    RewardBasedVideoAd rewardBasedVideo;

    void Start()
    {
        RequestInterstitial();
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        // the next one is loaded once this one closes.
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdFailedToLoad += HandleAdFailedToLoad;
        RequestRewardedVideo();
    }

    // the rewarded video outlives the scene, so a destroyed manager lets go of its events.
    void OnDestroy()
    {
        RewardBasedVideoAd.Instance.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        RewardBasedVideoAd.Instance.OnAdClosed -= HandleRewardBasedVideoClosed;
        RewardBasedVideoAd.Instance.OnAdFailedToLoad -= HandleAdFailedToLoad;
    }

    // ads are non-personalised unless the player accepted on the privacy panel.
    AdRequest CreateAdRequest()
    {
        AdRequest.Builder builder = new AdRequest.Builder();
        if (PlayerPrefs.GetInt("GDPRConstent") != 1)
        {
            builder.AddExtra("npa", "1");
        }
        return builder.Build();
    }

    void RequestInterstitial()
    {
        interstitial = new InterstitialAd(interstitialAdUnitId);
        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.OnAdFailedToLoad += HandleAdFailedToLoad;
        interstitial.LoadAd(CreateAdRequest());
    }

    void RequestRewardedVideo()
    {
        rewardBasedVideo.LoadAd(CreateAdRequest(), rewardedAdUnitId);
    }

    void HandleInterstitialClosed(object sender, EventArgs args)
    {
        RequestInterstitial();
    }

    void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        RequestRewardedVideo();
    }

    // damagescript revives the player once "finished" is 1.
    void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        PlayerPrefs.SetInt("finished", 1);
    }

    // a failed load leaves the ad unloaded, so its button shows nothing.
    void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("Ad failed to load: " + args.Message);
    }

    void showInterstitial()
    {
        if (interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    public void callLevelClearAd()
    {
        showInterstitial();
    }

    public void callPauseAd()
    {
        showInterstitial();
    }

    // the watch-ad button.
    public void showRewardedVideo()
    {
        if (rewardBasedVideo != null && rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
    }
}
