/*
 * Shows banner, interstitial and rewarded video ads through the MoPub Android SDK from a singleton
 * that survives scene loads. Awake sets the ad unit ids and keeps the first instance; OnEnable on
 * that instance subscribes once to the SDK's static events and starts SDK initialization. The init
 * handler loads the ad plugins, requests the first interstitial and rewarded video, and shows the
 * banner. Interstitials and rewarded videos are requested again after they are dismissed or
 * expire, and after a failed load once a real-time delay has passed. Banners and interstitials are
 * skipped when Data_Manager reports no-ads.
 */
using System;
using System.Collections;
using Facebook.Unity;
using Percent;
using static Percent.CrossPromotion;
using Percent.Event;
using UnityEngine;
using UnityEngine.Events;

public class MoPubAdManager : MonoBehaviour
{
    private static MoPubAdManager sInstance;

    private UnityEvent onReward = new UnityEvent();

    private bool shouldShowBanner;
    private PercentTracker tracker;

    [SerializeField] private string[] _bannerAdUnitsAndroid;

    [SerializeField] private string[] _interstitialAdUnitsAndroid;

    [SerializeField] private string[] _rewardedVideoAdUnitsAndroid;

    [SerializeField] private string[] _bannerAdUnitsIOS;

    [SerializeField] private string[] _interstitialAdUnitsIOS;

    [SerializeField] private string[] _rewardedVideoAdUnitsIOS;

    /// <summary>
    /// Ad unit ids assigned in Awake and passed to every SDK call below.
    /// </summary>
    private String bannerAdUnits;
    private String rewardedVideoAdUnits;
    private String interstitialAdUnits;

    /// <summary>
    /// Real-time seconds to wait before requesting a rewarded video or interstitial again after it
    /// fails to load.
    /// </summary>
    public float rewardedRefreshRate = 7f;
    public float interstitialRefreshRate = 7f;

    /// <summary>
    /// Set by the first banner load event; until then ShowBanner creates the banner instead of
    /// toggling it.
    /// </summary>
    private bool hasCreatedBanner;
    private bool hasRegisteredEvents;
    private UnityAction rewardedCallback;

    /// <summary>
    /// When no instance exists, creates a new GameObject with this component; its Awake registers
    /// it as the singleton before this getter returns it.
    /// </summary>
    public static MoPubAdManager Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new GameObject("@MoPubAdManager").AddComponent<MoPubAdManager>();
            }

            return sInstance;
        }
    }

    /// <summary>
    /// The kept instance adds its own PercentTracker for reward events and survives scene loads; a
    /// later copy destroys its GameObject.
    /// </summary>
    private void Awake()
    {
        bannerAdUnits = "YOUR_BANNER_AD_UNIT_ID";
        interstitialAdUnits = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        rewardedVideoAdUnits = "YOUR_REWARDED_VIDEO_AD_UNIT_ID";

        if (sInstance == null)
        {
            sInstance = this;
            if (tracker == null)
            {
                tracker = this.gameObject.AddComponent<PercentTracker>();
            }

            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void OnEnable()
    {
        // The SDK's events are static: only the kept instance registers its handlers, and only once.
        if (sInstance != this || hasRegisteredEvents) return;
        hasRegisteredEvents = true;
        Debug.Log("mopubmanager instance is: " + MoPubManager.Instance);
        // Runs when the SDK finishes the initialization that InitializeSdk below starts; plugins
        // are loaded and the first ads requested only from here.
        MoPubManager.OnSdkInitializedEvent += (string result) =>
        {
            Debug.Log("===== MoPub SDK Initialized ===== ");
            // When consent is required, the dialog is loaded and then shown as soon as its loaded
            // event fires.
            if (MoPubAndroid.ShouldShowConsentDialog)
            {
                MoPubAndroid.LoadConsentDialog();

                MoPubManager.OnConsentDialogLoadedEvent += () => { MoPubAndroid.ShowConsentDialog(); };
            }

            string[] interstitialAdUnitsArray = {interstitialAdUnits};
            string[] rewardedVideoAdUnitsArray = {rewardedVideoAdUnits};
            string[] bannerAdUnitsArray = {bannerAdUnits};
            MoPubAndroid.LoadInterstitialPluginsForAdUnits(interstitialAdUnitsArray);
            MoPubAndroid.RequestInterstitialAd(interstitialAdUnits);

            MoPubAndroid.LoadRewardedVideoPluginsForAdUnits(rewardedVideoAdUnitsArray);
            MoPubAndroid.RequestRewardedVideo(rewardedVideoAdUnits);

            MoPubAndroid.LoadBannerPluginsForAdUnits(bannerAdUnitsArray);

            MoPubAndroid.SdkLogLevel = MoPubBase.LogLevel.MPLogLevelDebug;
            // Goes through ShowBanner, so no-ads still suppresses the banner.
            ShowBanner();
        };

        MoPubAndroid.InitializeSdk(rewardedVideoAdUnits);

        MoPubManager.OnRewardedVideoLoadedEvent += (string adUnitID) =>
        {
            Debug.Log("==reward loaded: " + adUnitID);
        };

        MoPubManager.OnRewardedVideoFailedEvent += (string adUnitID, string errorMsg) =>
        {
            Debug.Log("==reward failed to load: " + adUnitID + "   error: " + errorMsg);

            // Retries the same unit after rewardedRefreshRate real seconds; the coroutine runs on
            // this object, so it stops if the object is disabled.
            StartCoroutine(retryAfterSecondsRewarded(adUnitID, rewardedRefreshRate));
        };

        MoPubManager.OnRewardedVideoExpiredEvent += (string adUnitID) =>
        {
            Debug.Log("==reward expired: " + adUnitID);
            MoPubAndroid.RequestRewardedVideo(adUnitID);
        };

        MoPubManager.OnRewardedVideoShownEvent += (string adUnitID) =>
        {
            Debug.Log("==reward shown: " + adUnitID);
            MoPubAndroid.RequestRewardedVideo(adUnitID);
        };

        MoPubManager.OnRewardedVideoFailedToPlayEvent += (string adUnitID, string errorMsg) =>
        {
            Debug.Log("==reward failed to play: " + adUnitID + "   error: " + errorMsg);
        };

        // Runs the listener that ShowRewardedVideo registered, then records the reward with the
        // tracker and as a Facebook app event.
        MoPubManager.OnRewardedVideoReceivedRewardEvent += (string adUnitID, string data, float value) =>
        {
            Debug.Log("==reward received : " + adUnitID + " data: " + data + " value: " + value);
            onReward.Invoke();
                    tracker.triggerSeeAdsReward();
            FB.LogAppEvent("watchRV");
        };

        MoPubManager.OnRewardedVideoClosedEvent += (string adUnitID) =>
        {
            Debug.Log("==reward closed: " + adUnitID);
            MoPubAndroid.RequestRewardedVideo(adUnitID);
        };

        MoPubManager.OnRewardedVideoLeavingApplicationEvent += (string adUnitID) =>
        {
        };

        MoPubManager.OnInterstitialLoadedEvent += (string adUnitID) =>
        {
            Debug.Log("==interstitial loaded: " + adUnitID);
        };

        MoPubManager.OnInterstitialFailedEvent += (string adUnitID, string errorMsg) =>
        {
            Debug.Log("==interstitial failed to load: " + adUnitID + "   error: " + errorMsg);

            StartCoroutine(retryAfterSecondsInterstitial(adUnitID, interstitialRefreshRate));
        };

        MoPubManager.OnInterstitialDismissedEvent += (string adUnitID) =>
        {
            Debug.Log("==interstitial dismissed: " + adUnitID);
            // The MoPub SDK unloads interstitials after they are shown so they have to be requested again
            MoPubAndroid.RequestInterstitialAd(adUnitID);
        };

        MoPubManager.OnInterstitialExpiredEvent += (string adUnitID) =>
        {
            Debug.Log("==interstitial expired: " + adUnitID);
            // The MoPub SDK unloads interstitials after they are shown so they have to be requested again
            MoPubAndroid.RequestInterstitialAd(adUnitID);
        };

        // Counts the impression with reportShowInterstitial and as a Facebook app event.
        MoPubManager.OnInterstitialShownEvent += (string adUnitID) =>
        {
            Debug.Log("==interstitial shown: " + adUnitID);
            reportShowInterstitial();
            FB.LogAppEvent("watchIS");
        };

        MoPubManager.OnInterstitialClickedEvent += (string adUnitID) =>
        {
            Debug.Log("==interstitial clicked: " + adUnitID);
        };

        // Marks the banner as created and applies the latest visibility request, so a HideBanner
        // call made while the banner was loading still hides it.
        MoPubManager.OnAdLoadedEvent += (string adUnitId, float height) =>
        {
            hasCreatedBanner = true;
            MoPubAndroid.ShowBanner(bannerAdUnits, shouldShowBanner);
        };

        MoPubManager.OnAdFailedEvent += (string adUnitId, string error) =>
        {
        };

        MoPubManager.OnAdClickedEvent += (string adUnitId) =>
        {
        };

        MoPubManager.OnAdExpandedEvent += (string adUnitId) =>
        {
        };

        MoPubManager.OnAdCollapsedEvent += (string adUnitId) =>
        {
        };
    }

    IEnumerator retryAfterSecondsRewarded(string adUnitID, float seconds)
    {
        yield return new WaitForSecondsRealtime(seconds);
        MoPubAndroid.RequestRewardedVideo(adUnitID);
    }

    IEnumerator retryAfterSecondsInterstitial(string adUnitID, float seconds)
    {
        yield return new WaitForSecondsRealtime(seconds);
        MoPubAndroid.RequestInterstitialAd(adUnitID);
    }

    /// <summary>
    /// Does nothing once no-ads is owned. Before the first load it creates the banner at bottom
    /// centre and OnAdLoadedEvent shows it; after that it only toggles visibility.
    /// </summary>
    public void ShowBanner()
    {
        if (IsNoAds()) return;

        shouldShowBanner = true;
        if (hasCreatedBanner)
        {
            MoPubAndroid.ShowBanner(bannerAdUnits, shouldShowBanner);
            return;
        }

        MoPubAndroid.CreateBanner(bannerAdUnits, MoPubBase.AdPosition.BottomCenter);
    }

    /// <summary>
    /// Records the request even before the banner exists, so the load handler can apply it.
    /// </summary>
    public void HideBanner()
    {
        shouldShowBanner = false;
        if (hasCreatedBanner) MoPubAndroid.ShowBanner(bannerAdUnits, shouldShowBanner);
    }

    /// <summary>
    /// Shows an interstitial only when isInterstitialShowable allows it and no-ads is not owned.
    /// </summary>
    public void ShowInterstitialAd()
    {
        if (isInterstitialShowable() && !IsNoAds())
        {
            MoPubAndroid.ShowInterstitialAd(interstitialAdUnits);
        }
    }

    /// <summary>
    /// Rewarded videos ignore no-ads. When one is loaded, earlier listeners are removed so only
    /// this callback is rewarded; otherwise Game_Manager's AdsFail_On runs and callback is never
    /// invoked.
    /// </summary>
    public void ShowRewardedVideo(UnityAction callback)
    {

            if (MoPubAndroid.HasRewardedVideo(rewardedVideoAdUnits))
            {
                onReward.RemoveAllListeners();
                if (callback != null)
                    onReward.AddListener(callback);
                MoPubAndroid.ShowRewardedVideo(rewardedVideoAdUnits, null);
            }
            else
            {
                Game_Manager._Inst.AdsFail_On();
            }
        
    }

    /// <summary>
    /// Reads the flag that IapManager.handlePurchaseSuccess sets.
    /// </summary>
    public bool IsNoAds()
    {
        return Data_Manager._Inst.NoAds;
    }
}
