// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): no ad network here. An ad loads at
// once and, when shown, prints one line and is watched to its end.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) => Console.WriteLine($"Ads: initialised {appId}");
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class Reward : EventArgs { }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;
        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            Console.WriteLine($"Ads: interstitial {adUnitId} shown");
        }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<Reward> OnAdRewarded;
        string adUnitId;
        public void LoadAd(AdRequest request, string adUnitId) => this.adUnitId = adUnitId;
        public bool IsLoaded() => adUnitId != null;

        /// <summary>
        /// Rewards even when nothing is loaded; the SDK shows and rewards only a loaded ad.
        /// </summary>
        public void Show()
        {
            Console.WriteLine($"Ads: rewarded video {adUnitId} shown and watched to the end");
            adUnitId = null;
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }
}
