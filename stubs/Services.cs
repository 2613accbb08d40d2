// Stand-ins for the outside services that the scripts call, none of them real here:
// - Unity Ads (UnityEngine.Advertisements): never ready, so no ad shows and no reward is given, unless a test's
//   own call to ReadyForTest makes it ready and picks the result that the next Show hands to resultCallback.
// - GameAnalytics (GameAnalyticsSDK): keeps each event it receives, in order, for a run to read back.
// - Sdkbox.Product: the product that the store plug-in hands to onSuccess; no purchase is ever paid here.
// - TsAdsManager and RewardedVideo: the ad manager in front of AdMob and Chartboost; each call is logged, no ad shows.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        internal static ShowResult? ready;

        public static void Initialize(string gameId) => Debug.Log("Advertisement.Initialize: " + gameId);
        public static bool IsReady(string placementId) => ready != null;
        public static void ReadyForTest(ShowResult result) => ready = result;

        public static void Show(string placementId, ShowOptions options)
        {
            if (ready is ShowResult result)
            {
                ready = null;
                options.resultCallback?.Invoke(result);
            }
        }
    }
}

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

    public static class GameAnalytics
    {
        public static readonly List<string> events = new List<string>();

        public static void NewDesignEvent(string eventName) => events.Add(eventName);

        public static void NewDesignEvent(string eventName, float eventValue) => events.Add(eventName + " = " + eventValue);

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, int score) =>
            events.Add(progressionStatus + ":" + progression01 + ":" + progression02 + ":" + score);
    }
}

namespace Sdkbox
{
    public class Product
    {
        public string name;
        public string id;
    }
}

public static class TsAdsManager
{
    public static void ShowAdmobInterstitial() => Debug.Log("TsAdsManager.ShowAdmobInterstitial");
    public static void InitializeAdmobInterstitial() => Debug.Log("TsAdsManager.InitializeAdmobInterstitial");
    public static void HideAdmob() => Debug.Log("TsAdsManager.HideAdmob");
    public static void ShowChartboost() => Debug.Log("TsAdsManager.ShowChartboost");
}

public class RewardedVideo : MonoBehaviour
{
    public void RequestRewardBasedVideo() => Debug.Log("RewardedVideo.RequestRewardBasedVideo");
    public void showAdmobRewardedVideo() => Debug.Log("RewardedVideo.showAdmobRewardedVideo");
}
