using System;
using Assets.Code.Core.Window;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// The game's ads (reward video, interstitial, banner) on GoogleMobileAds. No ad network answers
/// here, so no ad ever loads: a reward request ends as LoadFailed and the reward callback is never
/// called.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public enum LoadStatus
    {
        None,
        LoadFailed
    }

    public static AdsManager Instance { get; private set; }

    public LoadStatus RewardAdStatus { get; private set; }

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// onRewarded would run when the video was watched; onClosed runs when the request ends, and
    /// reads RewardAdStatus to tell a failed load from a closed ad.
    /// </summary>
    public void RequestReward(Action<object, Reward> onRewarded, bool showWhenLoaded, bool showWaiting,
        Action<Window, object> onClosed = null)
    {
        RewardAdStatus = LoadStatus.LoadFailed;
        Logger.LogWarning("Reward ad failed to load: no ad available");
        if (onClosed != null)
        {
            onClosed(null, RewardAdStatus);
        }
    }

    public void RequestInterstitialAndShow()
    {
        Logger.LogWarning("Interstitial ad failed to load: no ad available");
    }

    public void ShowBanner()
    {
        Logger.Log("Banner ad not shown: no ad available");
    }

    public void DestroyBanner()
    {
    }
}
