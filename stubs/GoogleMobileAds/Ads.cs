/*
 * Stand-in for the Google Mobile Ads service (an ad network can't be had here): the ad classes
 * that AdsManager calls, and CustomNativeTemplateAd. A load succeeds at once; showing a loaded
 * ad raises its events, and a rewarded ad hands its reward over before it closes. AdService
 * records what was requested and shown, where a test can read it.
 */
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class CustomNativeTemplateAd
    {
    }

    public class AdRequest
    {
        public Dictionary<string, string> Extras { get; } = new Dictionary<string, string>();
    }

    public class LoadAdError
    {
    }

    public static class AdService
    {
        public static readonly List<AdRequest> Requests = new List<AdRequest>();
        public static readonly List<string> Shown = new List<string>();

        internal static void Clear()
        {
            Requests.Clear();
            Shown.Clear();
        }
    }

    /// <summary>What the full-screen ads share: shown once, then closed.</summary>
    public abstract class FullScreenAd
    {
        readonly string adUnitId;
        bool shown;

        protected FullScreenAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public event Action OnAdFullScreenContentClosed;

        public bool CanShowAd() => !shown;

        // The user sees the ad through, is rewarded where it rewards, and closes it.
        protected void Present(Action rewarded)
        {
            shown = true;
            AdService.Shown.Add(adUnitId);
            rewarded?.Invoke();
            OnAdFullScreenContentClosed?.Invoke();
        }
    }

    public class InterstitialAd : FullScreenAd
    {
        InterstitialAd(string adUnitId) : base(adUnitId)
        {
        }

        public static void Load(string adUnitId, AdRequest request, Action<InterstitialAd, LoadAdError> adLoadCallback)
        {
            AdService.Requests.Add(request);
            adLoadCallback(new InterstitialAd(adUnitId), null);
        }

        public void Show() => Present(null);
    }

    public class RewardedAd : FullScreenAd
    {
        RewardedAd(string adUnitId) : base(adUnitId)
        {
        }

        public static void Load(string adUnitId, AdRequest request, Action<RewardedAd, LoadAdError> adLoadCallback)
        {
            AdService.Requests.Add(request);
            adLoadCallback(new RewardedAd(adUnitId), null);
        }

        /// <summary>The reward's type is the game's own copy of the plug-in's Reward, so it comes
        /// in as a type argument: Show((Reward reward) => ...).</summary>
        public void Show<TReward>(Action<TReward> userRewardEarnedCallback) where TReward : new() =>
            Present(() => userRewardEarnedCallback(new TReward()));
    }
}
