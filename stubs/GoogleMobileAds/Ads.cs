/*
 * Stand-in for the Google Mobile Ads service (an ad network can't be had here): the event API that
 * the plugin's own files in src/GoogleMobileAds/Api belong to (they build with this project),
 * only what AdsManager calls, and CustomNativeTemplateAd. A load with an empty ad unit id fails
 * with a message, as the service refuses an unknown unit; any other load succeeds at once. A
 * loaded ad shows once and closes; a rewarded video raises OnAdRewarded before it closes.
 * AdService records what was requested and shown, where a test can read it.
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

        public class Builder
        {
            readonly AdRequest request = new AdRequest();

            public Builder AddExtra(string key, string value)
            {
                request.Extras[key] = value;
                return this;
            }

            public AdRequest Build() => request;
        }
    }

    public static class AdService
    {
        public static readonly List<AdRequest> Requests = new List<AdRequest>();
        public static readonly List<string> Shown = new List<string>();

        internal static void Clear()
        {
            Requests.Clear();
            Shown.Clear();
            RewardBasedVideoAd.Instance = new RewardBasedVideoAd();
        }
    }

    /// <summary>What both ads share: a load, then one show that ends with the ad closed.</summary>
    public abstract class FullScreenAd
    {
        string loadedAdUnitId;

        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        protected void Load(AdRequest request, string adUnitId)
        {
            AdService.Requests.Add(request);
            if (string.IsNullOrEmpty(adUnitId))
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Invalid ad unit id." });
                return;
            }
            loadedAdUnitId = adUnitId;
        }

        public bool IsLoaded() => loadedAdUnitId != null;

        // The user sees the ad through, is rewarded where it rewards, and closes it.
        public void Show()
        {
            if (!IsLoaded())
            {
                return;
            }
            AdService.Shown.Add(loadedAdUnitId);
            loadedAdUnitId = null;
            Watched();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void Watched()
        {
        }
    }

    public class InterstitialAd : FullScreenAd
    {
        readonly string adUnitId;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request) => Load(request, adUnitId);
    }

    public class RewardBasedVideoAd : FullScreenAd
    {
        internal RewardBasedVideoAd()
        {
        }

        public static RewardBasedVideoAd Instance { get; internal set; } = new RewardBasedVideoAd();

        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) => Load(request, adUnitId);

        // The reward a new ad unit is set up with.
        protected override void Watched() => OnAdRewarded?.Invoke(this, new Reward { Type = "Reward", Amount = 1 });
    }
}
