using UnityEngine;
using GoogleMobileAds.Api;

public class AdsManager : MonoBehaviour
{
    // ad unit ids are set in the inspector.
    public string interstitialAdUnitId;
    public string rewardedAdUnitId;
    InterstitialAd interstitial;
    RewardedAd rewardedAd;

    void Start()
    {
        RequestInterstitial();
        RequestRewardedVideo();
    }

    // ads are non-personalised unless the player accepted on the privacy panel.
    AdRequest CreateAdRequest()
    {
        AdRequest request = new AdRequest();
        if (PlayerPrefs.GetInt("GDPRConstent") != 1)
        {
            request.Extras.Add("npa", "1");
        }
        return request;
    }

    void RequestInterstitial()
    {
        InterstitialAd.Load(interstitialAdUnitId, CreateAdRequest(), (InterstitialAd ad, LoadAdError error) =>
        {
            interstitial = ad;
            // the next one is loaded once this one closes.
            interstitial.OnAdFullScreenContentClosed += RequestInterstitial;
        });
    }

    void RequestRewardedVideo()
    {
        RewardedAd.Load(rewardedAdUnitId, CreateAdRequest(), (RewardedAd ad, LoadAdError error) =>
        {
            rewardedAd = ad;
            rewardedAd.OnAdFullScreenContentClosed += RequestRewardedVideo;
        });
    }

    void showInterstitial()
    {
        if (interstitial != null && interstitial.CanShowAd())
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

    // the watch-ad button: damagescript revives the player once "finished" is 1.
    public void showRewardedVideo()
    {
        if (rewardedAd != null && rewardedAd.CanShowAd())
        {
            rewardedAd.Show((Reward reward) =>
            {
                PlayerPrefs.SetInt("finished", 1);
            });
        }
    }
}
