// Stand-ins for the five ad SDKs (AdMob's plugin, Unity Ads, Heyzap, StartApp, AppLovin): plain
// code, no ad service. Each prints one line for what it shows or hides. An ad is ready once its SDK
// was initialised and, where the scripts load or fetch it, after that call; a shown interstitial
// needs a new load or fetch. A shown rewarded video reports a finished view. Nothing is bought.
using System;
using System.Collections.Generic;
using UnityEngine;

internal static class AdNetworks
{
    internal static void Show(string what) => Debug.Log("Ad: " + what);

    // The device restarts: every SDK is back to uninitialised.
    internal static void Reset()
    {
        admob.Admob.instance = null;
        UnityEngine.Advertisements.Advertisement.initialized = false;
        Heyzap.HeyzapAds.started = false;
        Heyzap.HZInterstitialAd.fetched = Heyzap.HZIncentivizedAd.fetched = false;
        Heyzap.HZIncentivizedAd.listener = null;
        StartApp.StartAppWrapper.initialized = StartApp.StartAppWrapper.loaded = false;
        AppLovin.key = null;
        AppLovin.initialized = AppLovin.loaded = false;
    }
}

namespace admob
{
    public enum AdSize { Banner, IABBanner, MediumRectangle }
    public enum AdPosition { TOP_CENTER, TOP_LEFT, MIDDLE_LEFT, BOTTOM_CENTER }

    public delegate void AdmobEventHandler(string eventName, string msg);

    public class Admob
    {
        public event AdmobEventHandler rewardedVideoEventHandler;
        internal static Admob instance;
        bool initialized, interstitialLoaded;
        readonly HashSet<string> banners = new HashSet<string>();

        public static Admob Instance() => instance ?? (instance = new Admob());

        public void initAdmob(string bannerId, string interstitialId) => initialized = true;

        public void showBannerRelative(AdSize size, AdPosition position, int marginY, string instanceName)
        {
            if (!initialized) return;
            banners.Add(instanceName);
            AdNetworks.Show("AdMob banner " + size + " at " + position + " (" + instanceName + ")");
        }

        public void removeBanner(string instanceName)
        {
            if (banners.Remove(instanceName)) AdNetworks.Show("AdMob banner removed (" + instanceName + ")");
        }

        public void removeNativeBanner(string instanceName) => removeBanner(instanceName);
        public void loadInterstitial() => interstitialLoaded = initialized;
        public bool isInterstitialReady() => initialized && interstitialLoaded;

        public void showInterstitial()
        {
            if (!isInterstitialReady()) return;
            interstitialLoaded = false;
            AdNetworks.Show("AdMob interstitial");
        }

        public bool isRewardedVideoReady() => initialized;

        public void showRewardedVideo()
        {
            if (!initialized) return;
            AdNetworks.Show("AdMob rewarded video");
            rewardedVideoEventHandler?.Invoke("onRewarded", "");
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }
    public class ShowOptions { public Action<ShowResult> resultCallback; }

    public static class Advertisement
    {
        internal static bool initialized;
        /// <summary>
        /// Initialize ignores the game id and makes every placement ready at once. In the Unity Ads
        /// SDK, ads become ready only after they have loaded.
        /// </summary>
        public static void Initialize(string gameId) => initialized = true;
        public static bool IsReady() => initialized;
        public static bool IsReady(string placementId) => initialized;
        public static void Show() { if (initialized) AdNetworks.Show("Unity Ads video"); }

        public static void Show(string placementId, ShowOptions options)
        {
            if (initialized) AdNetworks.Show("Unity Ads rewarded video (" + placementId + ")");
            // The result callback runs immediately, before Show returns, and reports Finished
            // whenever the SDK was initialised. The Unity Ads SDK calls it only when the viewer
            // closes the ad.
            options?.resultCallback?.Invoke(initialized ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        internal static bool started;
        public static void Start(string publisherId, int options) => started = true;
    }

    public static class HZInterstitialAd
    {
        internal static bool fetched;
        public static void Fetch() => fetched = HeyzapAds.started;
        public static bool IsAvailable() => fetched;

        public static void Show()
        {
            if (!fetched) return;
            fetched = false;
            AdNetworks.Show("Heyzap interstitial");
        }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);
        internal static bool fetched;
        internal static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener displayListener) => listener = displayListener;

        public static void Fetch()
        {
            fetched = HeyzapAds.started;
            listener?.Invoke(fetched ? "available" : "fetch_failed", "default");
        }

        public static bool IsAvailable() => fetched;

        public static void Show()
        {
            if (!fetched) return;
            fetched = false;
            AdNetworks.Show("Heyzap rewarded video");
            listener?.Invoke("incentivized_result_complete", "default");
        }
    }
}

namespace StartApp
{
    public static class StartAppWrapper
    {
        internal static bool initialized, loaded;
        public static void init() => initialized = true;
        public static void loadAd() => loaded = initialized;

        public static void showAd()
        {
            if (!loaded) return;
            loaded = false;
            AdNetworks.Show("StartApp interstitial");
        }

        // The back key shows a loaded ad and keeps the game; with none loaded the game may quit.
        public static bool onBackPressed(string gameObjectName)
        {
            if (!loaded) return false;
            showAd();
            return true;
        }
    }
}

public static class AppLovin
{
    internal static string key;
    internal static bool initialized, loaded;
    public static void SetSdkKey(string sdkKey) => key = sdkKey;
    public static void InitializeSdk() => initialized = key != null;
    public static void PreloadInterstitial() => loaded = initialized;

    public static void ShowInterstitial()
    {
        if (!loaded) return;
        loaded = false;
        AdNetworks.Show("AppLovin interstitial");
    }
}
