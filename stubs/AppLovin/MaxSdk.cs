// Stand-in for the AppLovin MAX ad SDK: no ad is shown; requests are logged and counted.
using UnityEngine;

public static class MaxSdk
{
    public static int InterstitialRequests { get; private set; }
    public static int RewardedRequests { get; private set; }

    public static void ShowInterstitial(string adUnitId)
    {
        InterstitialRequests++;
        Debug.Log("Interstitial ad requested: " + adUnitId);
    }

    public static void ShowRewardedAd(string adUnitId)
    {
        RewardedRequests++;
        Debug.Log("Rewarded ad requested: " + adUnitId);
    }
}
