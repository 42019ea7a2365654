// Stand-ins for the Facebook SDK (Facebook.Unity.FB) and the Percent SDK (Percent.CrossPromotion,
// Percent.Event.PercentTracker, Percent.Config, Percent.UUIDLoader): analytics and ad services
// that can't be had here. They print what they are told.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    /// <summary>
    /// Both methods only write to the log, whereas Facebook's SDK sends the purchase or app event
    /// to Facebook.
    /// </summary>
    public static class FB
    {
        public static void LogPurchase(float amount, string currency, Dictionary<string, object> parameters)
        {
            Debug.Log("FB: purchase " + amount + " " + currency + " " + string.Join(",", parameters.Select(p => p.Key + "=" + p.Value)));
        }

        public static void LogAppEvent(string logEvent) { Debug.Log("FB: event " + logEvent); }
    }
}

namespace Percent
{
    public static class Config
    {
        public const int GAME_ID = 0;
    }

    public static class UUIDLoader
    {
        public static bool hasUUID() { return false; }
        public static string tryGetUUID() { return null; }
    }

    public static class CrossPromotion
    {
        static readonly string[] EuRegions = ("AT BE BG HR CY CZ DK EE FI FR DE GR HU IE IT LV LT LU MT NL PL PT RO SK SI ES SE " +
                                              "IS LI NO GB").Split(' ');

        public static void addShowAdsToQueue() { Debug.Log("CrossPromotion: ads queued"); }
        public static void showAds(bool show) { Debug.Log("CrossPromotion: show ads " + show); }
        public static void showPrivacyWindow(bool onlyFirstTime) { Debug.Log("CrossPromotion: privacy window (first time only: " + onlyFirstTime + ")"); }
        public static bool isNOTEURegion() { return !EuRegions.Contains(RegionInfo.CurrentRegion.TwoLetterISORegionName); }
        public static void reportShowInterstitial() { Debug.Log("CrossPromotion: interstitial shown"); }
        public static bool isInterstitialShowable() { return true; }
    }
}

namespace Percent.Event
{
    public class PercentTracker : MonoBehaviour
    {
        public void trigger() { Debug.Log("PercentTracker: event"); }
        public void triggerInAppPurchase(string productId) { Debug.Log("PercentTracker: purchase " + productId); }
        public void triggerSeeAdsReward() { Debug.Log("PercentTracker: rewarded video watched"); }
    }
}
