using System;
using Ads;
using UnityEngine;

namespace Mirinia.Smokehead.ADS
{
    // The namespace the store screens import for ads; the ad classes themselves are global, as most
    // of their users have no such using.
}

/// <summary>
/// Shows interstitial and reward-video ads through the ad service and reports to its listeners
/// whether a reward video can be watched and when one was watched.
/// </summary>
public class AdsShowManager : MonoBehaviour
{
    public const string INTERSTITIAL = "video";
    public const string REWARD_VIDEO = "rewardedVideo";

    /// <summary>
    /// (int)PlayerAdStatus and, for a watched video, the RewardType it rewards.
    /// </summary>
    public static event Action<int, object> SendMessageForAds;

    void Start()
    {
        Send(AdService.IsReady(REWARD_VIDEO) ? PlayerAdStatus.Loaded : PlayerAdStatus.Unavailable, null);
    }

    /// <summary>
    /// An interstitial, when the ad service has one ready.
    /// </summary>
    public void ShowInterstital()
    {
        if (AdService.IsReady(INTERSTITIAL))
        {
            AdService.Show(INTERSTITIAL, null);
        }
    }

    /// <summary>
    /// An interstitial whether or not one was loaded before; the ad service loads one if it can.
    /// </summary>
    public void ShowInterstitalAlways()
    {
        AdService.Show(INTERSTITIAL, null);
    }

    public void ShowRewardVideoAd(RewardType type)
    {
        if (!AdService.IsReady(REWARD_VIDEO))
        {
            Send(PlayerAdStatus.Unavailable, type);
            return;
        }
        AdService.Show(REWARD_VIDEO, result =>
        {
            Send(result == ShowResult.Finished ? PlayerAdStatus.Watched : PlayerAdStatus.Unavailable, type);
        });
    }

    static void Send(PlayerAdStatus status, object data)
    {
        if (SendMessageForAds != null)
        {
            SendMessageForAds((int)status, data);
        }
    }
}
