using UnityEngine;
using GoogleMobileAds.Api;

//This script shows the interstitial ad after a game and the rewarded video behind "continue".
public static class AdController
{
    public delegate void OnAdRewarded();

    /// <summary>
    /// The values have to match the app and ad unit ids configured for the game in AdMob.
    /// </summary>
    const string appId = "ADMOB_APP_ID_PLACEHOLDER";
    const string interstitialId = "INTERSTITIAL_ID_PLACEHOLDER";
    const string rewardedId = "REWARDED_ID_PLACEHOLDER";

    static InterstitialAd interstitial;
    static OnAdRewarded onAdRewarded;   //what the current rewarded video gives

    //initializes the ads once and loads the first of each
    static void Initialize()
    {
        if (interstitial != null)
        {
            return;
        }
        MobileAds.Initialize(appId);
        RewardBasedVideoAd.Instance.OnAdRewarded += (sender, reward) => onAdRewarded();
        RewardBasedVideoAd.Instance.LoadAd(new AdRequest.Builder().Build(), rewardedId);
        LoadInterstitial();
    }

    static void LoadInterstitial()
    {
        interstitial = new InterstitialAd(interstitialId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public static void DisplayInterstitial()
    {
        Initialize();
        // A stored "noads" purchase, the flag SceneController reads, turns interstitials off.
        if (PlayerPrefs.GetInt("noads", 0) == 1)
        {
            return;
        }
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        LoadInterstitial();
    }

    public static void DisplayRewarded(OnAdRewarded rewarded)
    {
        Initialize();
        onAdRewarded = rewarded;
        if (RewardBasedVideoAd.Instance.IsLoaded())
        {
            RewardBasedVideoAd.Instance.Show();
        }
        RewardBasedVideoAd.Instance.LoadAd(new AdRequest.Builder().Build(), rewardedId);
    }
}
