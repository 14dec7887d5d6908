// Stand-in for the AppLovin MAX SDK (MaxSdk, MaxSdkBase, MaxSdkCallbacks): only the members the game
// calls, written from its callers. Everything happens on the player loop and is logged: the SDK
// initialises on the next frame; an ad loads a second after it is asked for (an empty ad unit id fails to
// load); a shown rewarded video or interstitial is a hidden full-screen object that pays its revenue,
// rewards (a rewarded video) and closes after ShowSeconds; while it shows, a person can `click ClickAd`
// or `click CloseAd` (closing a rewarded video early gives no reward). A banner loads and shows at once.
using System;
using System.Collections.Generic;
using UnityEngine;

public class MaxSdkBase
{
    public enum BannerPosition { BottomCenter }

    public class AdInfo
    {
        public string AdFormat;
        public string DspName;
        public string NetworkName;
    }

    public class ErrorInfo
    {
        public string Message;
    }

    /// <summary>
    /// Reward has no fields in this stub, unlike the SDK's reward, which carries a label and an
    /// amount.
    /// </summary>
    public class Reward { }

    public class SdkConfiguration { }
}

public class MaxSdk : MaxSdkBase
{
    public const float LoadSeconds = 1f;
    public const float ShowSeconds = 3f;

    private static bool s_initialized;
    private static readonly HashSet<string> s_ready = new HashSet<string>();
    private static readonly List<(float time, Action step)> s_steps = new List<(float, Action)>();
    private static bool s_onLoop;

    static MaxSdk() => PlayerLoop.Resetting += () =>
    {
        s_initialized = s_onLoop = false;
        s_ready.Clear();
        s_steps.Clear();
        MaxSdkCallbacks.Forget();
    };

    private static void Log(string text) => Debug.Log("[MAX] " + text);

    // Runs the step that many seconds of game time from now, on the player loop.
    private static void After(float seconds, Action step)
    {
        if (!s_onLoop)
        {
            PlayerLoop.Updated += RunSteps;
            s_onLoop = true;
        }
        // Steps wait on Unity game time, so loads and initialisation here stall while
        // Time.timeScale is zero, whereas the SDK's callbacks come from the native side whatever
        // the time scale.
        s_steps.Add((Time.time + seconds, step));
    }

    private static void RunSteps()
    {
        foreach (var due in s_steps.FindAll(s => s.time <= Time.time))
        {
            s_steps.Remove(due);
            due.step();
        }
    }

    private static AdInfo Info(string format) => new AdInfo { AdFormat = format, DspName = "StandInDsp", NetworkName = "AppLovin" };

    public static bool IsInitialized() => s_initialized;

    public static void SetSdkKey(string sdkKey) => Log($"sdk key '{sdkKey}'");

    public static void InitializeSdk()
    {
        Log("initialising");
        After(0f, () =>
        {
            s_initialized = true;
            Log("initialised");
            MaxSdkCallbacks.SdkInitialized(new SdkConfiguration());
        });
    }

    public static void SetDebugEnabled(bool enabled) => Log($"debug {enabled}");
    public static void SetVerboseLogging(bool enabled) => Log($"verbose logging {enabled}");
    /// <summary>
    /// These privacy setters only log in this stub, while the SDK keeps the values it is given.
    /// </summary>
    public static void SetHasUserConsent(bool hasUserConsent) => Log($"user consent {hasUserConsent}");
    public static void SetDoNotSell(bool doNotSell) => Log($"do not sell {doNotSell}");

    private static void Load(string format, string adUnitId, Action<string, AdInfo> loaded, Action<string, ErrorInfo> failed)
    {
        Log($"loading {format} '{adUnitId}'");
        After(LoadSeconds, () =>
        {
            // An empty or null ad unit id is the only failure this stub produces; the SDK loads
            // over the network and can also fail for other reasons, such as no fill.
            if (string.IsNullOrEmpty(adUnitId))
            {
                Log($"{format} '{adUnitId}' failed to load: no ad unit id");
                failed(adUnitId, new ErrorInfo { Message = "no ad unit id" });
                return;
            }
            s_ready.Add(adUnitId);
            Log($"{format} '{adUnitId}' loaded");
            loaded(adUnitId, Info(format));
        });
    }

    public static void LoadInterstitial(string adUnitId) =>
        Load("interstitial", adUnitId, MaxSdkCallbacks.Interstitial.Loaded, MaxSdkCallbacks.Interstitial.LoadFailed);

    public static void LoadRewardedAd(string adUnitId) =>
        Load("rewarded", adUnitId, MaxSdkCallbacks.Rewarded.Loaded, MaxSdkCallbacks.Rewarded.LoadFailed);

    public static bool IsInterstitialReady(string adUnitId) => s_ready.Contains(adUnitId);
    public static bool IsRewardedAdReady(string adUnitId) => s_ready.Contains(adUnitId);

    public static void ShowInterstitial(string adUnitId)
    {
        if (!s_ready.Remove(adUnitId))
        {
            Log($"interstitial '{adUnitId}' not ready");
            MaxSdkCallbacks.Interstitial.DisplayFailed(adUnitId, new ErrorInfo { Message = "not ready" }, Info("INTER"));
            return;
        }
        var info = Info("INTER");
        MaxSdkAdScreen.Show("interstitial", adUnitId,
            clicked: () => MaxSdkCallbacks.Interstitial.Clicked(adUnitId, info),
            watched: () =>
            {
                Log($"interstitial '{adUnitId}' revenue paid");
                MaxSdkCallbacks.Interstitial.RevenuePaid(adUnitId, info);
            },
            hidden: () => MaxSdkCallbacks.Interstitial.Hidden(adUnitId, info));
    }

    public static void ShowRewardedAd(string adUnitId)
    {
        if (!s_ready.Remove(adUnitId))
        {
            Log($"rewarded '{adUnitId}' not ready");
            MaxSdkCallbacks.Rewarded.DisplayFailed(adUnitId, new ErrorInfo { Message = "not ready" }, Info("REWARDED"));
            return;
        }
        var info = Info("REWARDED");
        MaxSdkCallbacks.Rewarded.Displayed(adUnitId, info);
        MaxSdkAdScreen.Show("rewarded", adUnitId,
            clicked: () => MaxSdkCallbacks.Rewarded.Clicked(adUnitId, info),
            watched: () =>
            {
                Log($"rewarded '{adUnitId}' rewards");
                MaxSdkCallbacks.Rewarded.ReceivedReward(adUnitId, new Reward(), info);
                Log($"rewarded '{adUnitId}' revenue paid");
                MaxSdkCallbacks.Rewarded.RevenuePaid(adUnitId, info);
            },
            hidden: () => MaxSdkCallbacks.Rewarded.Hidden(adUnitId, info));
    }

    public static void CreateBanner(string adUnitId, BannerPosition bannerPosition)
    {
        Log($"banner '{adUnitId}' created at {bannerPosition}");
        After(0f, () =>
        {
            if (string.IsNullOrEmpty(adUnitId))
            {
                MaxSdkCallbacks.Banner.LoadFailed(adUnitId, new ErrorInfo { Message = "no ad unit id" });
                return;
            }
            Log($"banner '{adUnitId}' loaded");
            MaxSdkCallbacks.Banner.Loaded(adUnitId, Info("BANNER"));
        });
    }

    public static void SetBannerBackgroundColor(string adUnitId, Color color) => Log($"banner '{adUnitId}' background {color}");
    public static void ShowBanner(string adUnitId) => Log($"banner '{adUnitId}' shown");
    public static void HideBanner(string adUnitId) => Log($"banner '{adUnitId}' hidden");

    internal static void Logged(string text) => Log(text);
}

// A full-screen ad while it shows (no canvas: nothing is drawn). It pays and closes after ShowSeconds, or
// closes at once when the person closes it.
public class MaxSdkAdScreen : MonoBehaviour
{
    private string m_format;
    private string m_adUnitId;
    private Action m_clicked;
    private Action m_watched;
    private Action m_hidden;
    private float m_endTime;

    internal static void Show(string format, string adUnitId, Action clicked, Action watched, Action hidden)
    {
        var screen = new GameObject($"MaxSdk {format} ad").AddComponent<MaxSdkAdScreen>();
        DontDestroyOnLoad(screen.gameObject);
        screen.m_format = format;
        screen.m_adUnitId = adUnitId;
        screen.m_clicked = clicked;
        screen.m_watched = watched;
        screen.m_hidden = hidden;
        screen.m_endTime = Time.time + MaxSdk.ShowSeconds;
        MaxSdk.Logged($"{format} '{adUnitId}' shows");
    }

    public void ClickAd()
    {
        MaxSdk.Logged($"{m_format} '{m_adUnitId}' clicked");
        m_clicked();
    }

    public void CloseAd() => Close(false);

    private void Update()
    {
        if (Time.time >= m_endTime)
            Close(true);
    }

    private void Close(bool watched)
    {
        if (m_hidden == null)
            return;
        if (watched)
            m_watched();
        MaxSdk.Logged($"{m_format} '{m_adUnitId}' closed{(watched ? "" : " early")}");
        var hidden = m_hidden;
        m_hidden = null;
        Destroy(gameObject);
        hidden();
    }
}

public static class MaxSdkCallbacks
{
    public static event Action<MaxSdkBase.SdkConfiguration> OnSdkInitializedEvent;

    internal static void SdkInitialized(MaxSdkBase.SdkConfiguration configuration) => OnSdkInitializedEvent?.Invoke(configuration);

    internal static void Forget()
    {
        OnSdkInitializedEvent = null;
        Rewarded.Forget();
        Interstitial.Forget();
        Banner.Forget();
    }

    public static class Rewarded
    {
        public static event Action<string, MaxSdkBase.AdInfo> OnAdLoadedEvent;
        public static event Action<string, MaxSdkBase.ErrorInfo> OnAdLoadFailedEvent;
        public static event Action<string, MaxSdkBase.AdInfo> OnAdDisplayedEvent;
        public static event Action<string, MaxSdkBase.AdInfo> OnAdClickedEvent;
        public static event Action<string, MaxSdkBase.AdInfo> OnAdHiddenEvent;
        public static event Action<string, MaxSdkBase.ErrorInfo, MaxSdkBase.AdInfo> OnAdDisplayFailedEvent;
        public static event Action<string, MaxSdkBase.Reward, MaxSdkBase.AdInfo> OnAdReceivedRewardEvent;
        public static event Action<string, MaxSdkBase.AdInfo> OnAdRevenuePaidEvent;

        internal static void Loaded(string id, MaxSdkBase.AdInfo info) => OnAdLoadedEvent?.Invoke(id, info);
        internal static void LoadFailed(string id, MaxSdkBase.ErrorInfo error) => OnAdLoadFailedEvent?.Invoke(id, error);
        internal static void Displayed(string id, MaxSdkBase.AdInfo info) => OnAdDisplayedEvent?.Invoke(id, info);
        internal static void Clicked(string id, MaxSdkBase.AdInfo info) => OnAdClickedEvent?.Invoke(id, info);
        internal static void Hidden(string id, MaxSdkBase.AdInfo info) => OnAdHiddenEvent?.Invoke(id, info);
        internal static void DisplayFailed(string id, MaxSdkBase.ErrorInfo error, MaxSdkBase.AdInfo info) => OnAdDisplayFailedEvent?.Invoke(id, error, info);
        internal static void ReceivedReward(string id, MaxSdkBase.Reward reward, MaxSdkBase.AdInfo info) => OnAdReceivedRewardEvent?.Invoke(id, reward, info);
        internal static void RevenuePaid(string id, MaxSdkBase.AdInfo info) => OnAdRevenuePaidEvent?.Invoke(id, info);

        internal static void Forget()
        {
            OnAdLoadedEvent = null;
            OnAdLoadFailedEvent = null;
            OnAdDisplayedEvent = null;
            OnAdClickedEvent = null;
            OnAdHiddenEvent = null;
            OnAdDisplayFailedEvent = null;
            OnAdReceivedRewardEvent = null;
            OnAdRevenuePaidEvent = null;
        }
    }

    public static class Interstitial
    {
        public static event Action<string, MaxSdkBase.AdInfo> OnAdLoadedEvent;
        public static event Action<string, MaxSdkBase.ErrorInfo> OnAdLoadFailedEvent;
        public static event Action<string, MaxSdkBase.ErrorInfo, MaxSdkBase.AdInfo> OnAdDisplayFailedEvent;
        public static event Action<string, MaxSdkBase.AdInfo> OnAdClickedEvent;
        public static event Action<string, MaxSdkBase.AdInfo> OnAdHiddenEvent;
        public static event Action<string, MaxSdkBase.AdInfo> OnAdRevenuePaidEvent;

        internal static void Loaded(string id, MaxSdkBase.AdInfo info) => OnAdLoadedEvent?.Invoke(id, info);
        internal static void LoadFailed(string id, MaxSdkBase.ErrorInfo error) => OnAdLoadFailedEvent?.Invoke(id, error);
        internal static void DisplayFailed(string id, MaxSdkBase.ErrorInfo error, MaxSdkBase.AdInfo info) => OnAdDisplayFailedEvent?.Invoke(id, error, info);
        internal static void Clicked(string id, MaxSdkBase.AdInfo info) => OnAdClickedEvent?.Invoke(id, info);
        internal static void Hidden(string id, MaxSdkBase.AdInfo info) => OnAdHiddenEvent?.Invoke(id, info);
        internal static void RevenuePaid(string id, MaxSdkBase.AdInfo info) => OnAdRevenuePaidEvent?.Invoke(id, info);

        internal static void Forget()
        {
            OnAdLoadedEvent = null;
            OnAdLoadFailedEvent = null;
            OnAdDisplayFailedEvent = null;
            OnAdClickedEvent = null;
            OnAdHiddenEvent = null;
            OnAdRevenuePaidEvent = null;
        }
    }

    public static class Banner
    {
        public static event Action<string, MaxSdkBase.AdInfo> OnAdLoadedEvent;
        public static event Action<string, MaxSdkBase.ErrorInfo> OnAdLoadFailedEvent;
        /// <summary>
        /// This stub never raises banner clicks or banner revenue, though the SDK raises both for a
        /// shown banner.
        /// </summary>
        public static event Action<string, MaxSdkBase.AdInfo> OnAdClickedEvent;
        public static event Action<string, MaxSdkBase.AdInfo> OnAdRevenuePaidEvent;

        internal static void Loaded(string id, MaxSdkBase.AdInfo info) => OnAdLoadedEvent?.Invoke(id, info);
        internal static void LoadFailed(string id, MaxSdkBase.ErrorInfo error) => OnAdLoadFailedEvent?.Invoke(id, error);

        internal static void Forget()
        {
            OnAdLoadedEvent = null;
            OnAdLoadFailedEvent = null;
            OnAdClickedEvent = null;
            OnAdRevenuePaidEvent = null;
        }
    }
}
