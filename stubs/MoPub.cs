// Stand-in for the MoPub ads SDK (MoPubManager, MoPubAndroid, MoPubBase), an ad service that can't
// be had here. Each call raises the matching MoPubManager events on the next frame, as the SDK's
// callbacks do: requested ads load, shown ads play through; no consent dialog.
using System;
using UnityEngine;

public class MoPubBase
{
    public enum LogLevel { MPLogLevelDebug, MPLogLevelInfo, MPLogLevelNone }
    public enum AdPosition { TopCenter, BottomCenter }
}

public class MoPubManager
{
    /// <summary>The SDK's own object; the stand-in has none.</summary>
    public static MoPubManager Instance { get { return null; } }

    public static event Action<string> OnSdkInitializedEvent, OnRewardedVideoLoadedEvent, OnRewardedVideoExpiredEvent,
        OnRewardedVideoShownEvent, OnRewardedVideoClosedEvent, OnRewardedVideoLeavingApplicationEvent,
        OnInterstitialLoadedEvent, OnInterstitialDismissedEvent, OnInterstitialExpiredEvent, OnInterstitialShownEvent,
        OnInterstitialClickedEvent, OnAdClickedEvent, OnAdExpandedEvent, OnAdCollapsedEvent;
    public static event Action<string, string> OnRewardedVideoFailedEvent, OnRewardedVideoFailedToPlayEvent,
        OnInterstitialFailedEvent, OnAdFailedEvent;
    public static event Action<string, string, float> OnRewardedVideoReceivedRewardEvent;
    public static event Action<string, float> OnAdLoadedEvent;
    public static event Action OnConsentDialogLoadedEvent;

    static MoPubManager()
    {
        // The app's process ends on quit, and with it every handler the game registered.
        Application.quitting += () =>
        {
            OnSdkInitializedEvent = OnRewardedVideoLoadedEvent = OnRewardedVideoExpiredEvent = OnRewardedVideoShownEvent = null;
            OnRewardedVideoClosedEvent = OnRewardedVideoLeavingApplicationEvent = OnInterstitialLoadedEvent = null;
            OnInterstitialDismissedEvent = OnInterstitialExpiredEvent = OnInterstitialShownEvent = OnInterstitialClickedEvent = null;
            OnAdClickedEvent = OnAdExpandedEvent = OnAdCollapsedEvent = null;
            OnRewardedVideoFailedEvent = OnRewardedVideoFailedToPlayEvent = OnInterstitialFailedEvent = OnAdFailedEvent = null;
            OnRewardedVideoReceivedRewardEvent = null;
            OnAdLoadedEvent = null;
            OnConsentDialogLoadedEvent = null;
            MoPubAndroid.Reset();
        };
    }

    internal static void SdkInitialized(string adUnit) { OnSdkInitializedEvent?.Invoke(adUnit); }
    internal static void RewardedLoaded(string adUnit) { OnRewardedVideoLoadedEvent?.Invoke(adUnit); }
    internal static void InterstitialLoaded(string adUnit) { OnInterstitialLoadedEvent?.Invoke(adUnit); }
    /// <summary>
    /// A fixed height of 50 is reported, whereas the SDK passes the loaded banner's height.
    /// </summary>
    internal static void AdLoaded(string adUnit) { OnAdLoadedEvent?.Invoke(adUnit, 50f); }

    internal static void RewardedPlayed(string adUnit)
    {
        OnRewardedVideoShownEvent?.Invoke(adUnit);
        // Every play grants a reward with an empty label and an amount of 1, whereas the SDK
        // passes the reward set for the ad unit.
        OnRewardedVideoReceivedRewardEvent?.Invoke(adUnit, "", 1f);
        OnRewardedVideoClosedEvent?.Invoke(adUnit);
    }

    internal static void InterstitialPlayed(string adUnit)
    {
        OnInterstitialShownEvent?.Invoke(adUnit);
        OnInterstitialDismissedEvent?.Invoke(adUnit);
    }
}

public class MoPubAndroid : MoPubBase
{
    static string rewardedLoaded, interstitialLoaded;

    /// <summary>
    /// Always false here; the SDK answers from the user's consent state.
    /// </summary>
    public static bool ShouldShowConsentDialog { get { return false; } }
    public static LogLevel SdkLogLevel { get; set; }
    /// <summary>Whether the banner is showing now.</summary>
    public static bool BannerShown { get; private set; }

    internal static void Reset() { rewardedLoaded = interstitialLoaded = null; BannerShown = false; }

    public static void InitializeSdk(string anyAdUnitId)
    {
        Debug.Log("MoPub: initialize SDK");
        Host.NextFrame(() => MoPubManager.SdkInitialized(anyAdUnitId));
    }

    public static void LoadConsentDialog() { }
    public static void ShowConsentDialog() { }
    public static void LoadInterstitialPluginsForAdUnits(string[] adUnitIds) { }
    public static void LoadRewardedVideoPluginsForAdUnits(string[] adUnitIds) { }
    public static void LoadBannerPluginsForAdUnits(string[] adUnitIds) { }

    public static void RequestRewardedVideo(string adUnitId)
    {
        // Every request loads a frame later; the SDK can also fail a request and raise
        // OnRewardedVideoFailedEvent.
        Host.NextFrame(() => { rewardedLoaded = adUnitId; MoPubManager.RewardedLoaded(adUnitId); });
    }

    public static bool HasRewardedVideo(string adUnitId) { return rewardedLoaded == adUnitId; }

    public static void ShowRewardedVideo(string adUnitId, string customData)
    {
        Debug.Log("MoPub: rewarded video plays");
        rewardedLoaded = null;
        Host.NextFrame(() => MoPubManager.RewardedPlayed(adUnitId));
    }

    public static void RequestInterstitialAd(string adUnitId)
    {
        Host.NextFrame(() => { interstitialLoaded = adUnitId; MoPubManager.InterstitialLoaded(adUnitId); });
    }

    public static void ShowInterstitialAd(string adUnitId)
    {
        if (interstitialLoaded != adUnitId) return;
        Debug.Log("MoPub: interstitial plays");
        interstitialLoaded = null;
        Host.NextFrame(() => MoPubManager.InterstitialPlayed(adUnitId));
    }

    public static void CreateBanner(string adUnitId, AdPosition position)
    {
        Host.NextFrame(() => MoPubManager.AdLoaded(adUnitId));
    }

    public static void ShowBanner(string adUnitId, bool shouldShow)
    {
        if (BannerShown != shouldShow) Debug.Log("MoPub: banner " + (shouldShow ? "shown" : "hidden"));
        BannerShown = shouldShow;
    }
}
