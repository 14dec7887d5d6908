/*
 * Collects user-acquisition analytics on an AnalyticsData record kept as JSON at SavePath. Init
 * loads or creates the record, counts the session, checks for a next-day return and subscribes to
 * ad events. Init must run before any level-complete or ad callback, since those read Data without
 * a null check. Ad closes raise the watch count, ad clicks send click events, and each level
 * completion advances the retention steps, long-session steps and logged counters. Dispose
 * unsubscribes, starts the three summary posts without awaiting them and writes the record back.
 * SetAnalyticsParams adds shared player stats from storage to the events posted through
 * PlayerRestManager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Raldetra.Ads;
using Raldetra.Core.Analytics;
using Raldetra.Core.Ads;
using Raldetra.RaldetraAds;
using Raldetra.Storage;
using Newtonsoft.Json;
using UnityEngine;
using Zenject;

public partial class UAEventsController : IPersistence, IInitializable, IDisposable, ILevelCompleteListener
{
    private int m_logSessionsDays;
    private int[] m_sessionsForLog;
    private int[] m_setsForLog;
    private int[] m_watchAdsForLog;
    private float m_currentLogSessionTime;
    private bool m_loggedLongSession;

    /// <summary>
    /// A fixed file name under the platform's persistent data folder; Init reads it and SaveData
    /// overwrites it whole.
    /// </summary>
    private static string SavePath => Path.Combine(Application.persistentDataPath, "AnalyticsData");

    [Inject] private IAds m_ads;

    [Inject]
    private IStorage Storage { get; }

    [Inject]
    private IAnalytics Analytics { get; }

    /// <summary>
    /// When true, Init ignores any saved file and starts a new record, which SaveData later writes
    /// over the old one.
    /// </summary>
    public bool JustCreate { get; set; }

    /// <summary>
    /// Storage-facing view of Data; the setter casts, so assigning anything other than an
    /// AnalyticsData or null throws InvalidCastException.
    /// </summary>
    public object Persistence
    {
        get { return Data; }
        set { Data = (AnalyticsData)value; }
    }

    public AnalyticsData Data { get; private set; }

    /// <summary>
    /// Left empty: loading and subscribing happen in Init, which UAEventsWaiter calls.
    /// </summary>
    public void Initialize()
    {
    }

    public void Dispose()
    {
        // Each removal undoes one subscription made by Init, so Init should run only once per
        // instance.
        if (m_ads != null)
        {
            m_ads.EventRewardedVideoAdClosed -= OnRewardedVideoAdRewarded;
            m_ads.EventRewardedVideoAdClicked -= OnRewardedVideoAdClicked;
            m_ads.EventInterstitialAdClicked -= OnInterstitialAdClicked;
            m_ads.EventInterstitialAdClosed -= OnInterstitialAdClosed;
            m_ads.EventBannerAdClicked -= OnBannerAdClicked;
        }
        
        // Data is still null when Init never ran; then nothing is posted or saved.
        if (Data == null)
            return;
       
        // BiInstallAsoEvent is async void. Its three events are built from Data before the first
        // await, and SaveData runs as soon as that first post yields. The remaining posts finish
        // later, and their exceptions never reach Dispose.
        BiInstallAsoEvent();
        SaveData();
    }

    public void Init()
    {
        // A missing file or JustCreate starts a fresh record, with both launch times set to now
        // and all counters and flags cleared.
        if (!File.Exists(SavePath) || JustCreate)
        {
            Data = new AnalyticsData()
            {
                m_firstLaunch = DateTime.Now,
                m_lastLaunch = DateTime.Now,
                m_loggedSet = 0,
                m_sessionsCount = 0,
                m_loggedSession = 0,
                m_watchedAdsCount = 0,
                m_loggedWatchedAds = 0,

                m_dayOneEventSended = false,
                m_dayOneLongSessionSended = false,
                m_dayTwoLongSessionSended = false,
                m_dayThreeLongSessionSended = false,
                m_wasDay1Retention = false
            };
        }
        else
        {
            // Init has not touched m_lastLaunch yet, so the next call compares the previously
            // saved launch time with now.
            Data = JsonConvert.DeserializeObject<AnalyticsData>(File.ReadAllText(SavePath));
            ReturnUserAfter24Hours();
        }

        // The session is counted on both paths, so a fresh record's first session is 1.
        Data.m_sessionsCount++;

        m_ads.EventRewardedVideoAdClosed += OnRewardedVideoAdRewarded;
        m_ads.EventRewardedVideoAdClicked += OnRewardedVideoAdClicked;
        m_ads.EventInterstitialAdClicked += OnInterstitialAdClicked;
        m_ads.EventInterstitialAdClosed += OnInterstitialAdClosed;
        m_ads.EventBannerAdClicked += OnBannerAdClicked;
    }

    private async void BiInstallAsoEvent()
    {
       
        var sessions = GetLogPoint(m_logSessionsDays, m_sessionsForLog, Data.m_loggedSession);
        var sets = GetLogPoint(m_logSessionsDays, m_setsForLog, Data.m_loggedSet);
        var adsWatched = GetLogPoint(m_logSessionsDays, m_watchAdsForLog, Data.m_loggedWatchedAds);

        // In the session summary, PostData.days is the number of whole days between first and last
        // launch, truncated by the int cast, so 2.9 days gives 2.
        var sessionGlobalEvent = new AnalyticsEvent("global")
            .AddParameter("group", "session")
            .AddParameter("custom_data", new Dictionary<string, string>()
            {
                ["count"] = $"{sessions}",
                ["total"] = $"{Data.m_sessionsCount}"
            })
            .AddParameter("reciever_data", new PostData()
            {
                date = Data.m_lastLaunch.ToShortDateString(),
                current_session = Data.m_sessionsCount,
                days = (int)(Data.m_lastLaunch - Data.m_firstLaunch).TotalDays
            });
        // The returned dictionary is discarded. The shared stats still land because
        // SetAnalyticsParams writes into the dictionary it is given whenever that is not null.
        SetAnalyticsParams(sessionGlobalEvent.Parameters);

        var levelsEvent = new AnalyticsEvent("played")
            .AddParameter("group", "level")
            .AddParameter("custom_data", new Dictionary<string, string>()
            {
                ["sets"] = $"{sets}",
                ["total"] = $"{Data.m_loggedSet}"
            });
        SetAnalyticsParams(levelsEvent.Parameters);

        // current_adwatch counts the watches not yet logged: with 7 watched and 3 logged it is 4.
        var adsEvent = new AnalyticsEvent("watched")
            .AddParameter("group", "ads")
            .AddParameter("custom_data", new Dictionary<string, string>()
            {
                ["ads"] = $"{adsWatched}",
                ["total"] = $"{Data.m_loggedWatchedAds}"
            })
            .AddParameter("reciever_data", new PostData()
            {
                current_adwatch = Data.m_watchedAdsCount - Data.m_loggedWatchedAds,
                total_adwatch = Data.m_watchedAdsCount
            });
        SetAnalyticsParams(adsEvent.Parameters);
        
        // The posts go out one after another, each awaiting the one before. The session reply is
        // always logged, while the other two log an empty line when the reply is "ok".
        var sesEvtResp = await PlayerRestManager.Instance.PostResult(sessionGlobalEvent);
        Debug.Log(sesEvtResp);

        var lvlEvtResp = await PlayerRestManager.Instance.PostResult(levelsEvent);
        Debug.Log(lvlEvtResp == "ok" ? "" :  lvlEvtResp);

        var adsEvtResp = await PlayerRestManager.Instance.PostResult(adsEvent);
        Debug.Log(adsEvtResp == "ok" ? "" : adsEvtResp);
    }

    private void ReturnUserAfter24Hours()
    {
        // Fires only on a next-day return: the calendar date must differ and between 24 and 48
        // hours must have passed. From 23:00 to 10:00 the next day gives 0 whole days and no
        // event; from 09:00 to 10:00 the next day gives 1.
        if (DateTime.Now.Date == Data.m_lastLaunch.Date)
            return;
        
        var days = (DateTime.Now - Data.m_lastLaunch).Days;
        if(days != 1)
            return;

        var e = new AnalyticsEvent("return")
            .AddParameter("group", "retention_day_1");
        
        SetAnalyticsParams(e.Parameters);

        // The counter is raised and saved in PlayerScoreHolder before it is copied into the event,
        // so the posted count includes this return.
        Storage.GetPersistence(out PlayerScoreHolder pers);
        pers.Score.DayOneRetentionCount++;
        Storage.Save(pers);

        e.Parameters["retention_day_1_return_count"] = pers.Score.DayOneRetentionCount;
        PlayerRestManager.Instance.PostEvent(e);
    }
    
    private void OnApplicationPause(bool pauseStatus)
    {
        // Uses the same next-day gate as ReturnUserAfter24Hours, measured against the stored last
        // launch.
        if (Data == null || DateTime.Now.Date == Data.m_lastLaunch.Date)
            return;

        var days = (DateTime.Now - Data.m_lastLaunch).Days;
        if (days != 1)
            return;

        // The flag is true only right after a call with pauseStatus false. A pause call that
        // follows a resume therefore skips the send and clears the flag, and the next qualifying
        // call sends again.
        if (!Data.m_wasDay1Retention)
        {
            var customEventParams = new Dictionary<string, object>()
            {
                [AnalyticsEventConstants.Event1stRetention] = 1,
                [AnalyticsEventConstants.Event2ndRetention] = 0,
                [AnalyticsEventConstants.Event3rdRetention] = 0,
                [AnalyticsEventConstants.Event4thRetention] = 0,
            };
            Analytics.CustomEvent(AnalyticsEventConstants.Event1stRetention, customEventParams);
        }

        Data.m_wasDay1Retention = !pauseStatus;
    }

    private void OnBannerAdClicked()
    {
        AdsClickedEvent();
    }
    
    private void OnInterstitialAdClosed()
    {
        WatchAdsEvent();
    }

    private void OnInterstitialAdClicked()
    {
        AdsClickedEvent();
    }
    
    private void OnRewardedVideoAdClicked()
    {
        AdsClickedEvent();
    }

    /// <summary>
    /// Subscribed to the rewarded video closed event, so every close counts as a watch.
    /// </summary>
    private void OnRewardedVideoAdRewarded()
    {
        WatchAdsEvent();
    }

    /// <summary>
    /// Order matters: SetEndEvent raises m_loggedSession before OneSessionEachThreeDaysEvent reads
    /// it, so a fresh record already holds 1 there and passes the zero guard.
    /// </summary>
    void ILevelCompleteListener.OnLevelComplete(int levelNumber)
    {
        SessionStartEvent();
        FirstSessionInADayEvent();
        SetEndEvent(levelNumber);
        OneSessionEachThreeDaysEvent();
    }

    private void SessionStartEvent()
    {
        // Each level completion sends one long-session step, and sending stops after the third.
        // The flags persist in Data, so the steps can span sessions. Every step uses the same
        // event name, with its own position set to 1 and later positions set to 0; no elapsed time
        // is checked here.
        if(!Data.m_dayOneLongSessionSended)
        {
            var sessionParams = new Dictionary<string, object>
            {
                [AnalyticsEventConstants.EventSession1stLengthLong] = 1,
                [AnalyticsEventConstants.EventSession2ndLengthLong] = 0,
                [AnalyticsEventConstants.EventSession3rdLengthLong] = 0,
                [AnalyticsEventConstants.EventSession4thLengthLong] = 0,
                [AnalyticsEventConstants.EventSession5thLengthLong] = 0,
            };

            Analytics.CustomEvent(AnalyticsEventConstants.Event1stLongSessions, sessionParams);
            Data.m_dayOneLongSessionSended = true;
        }
        else if (!Data.m_dayTwoLongSessionSended)
        {
            var sessionParams = new Dictionary<string, object>
            {
                [AnalyticsEventConstants.EventSession2ndLengthLong] = 1,
                [AnalyticsEventConstants.EventSession3rdLengthLong] = 0,
                [AnalyticsEventConstants.EventSession4thLengthLong] = 0,
                [AnalyticsEventConstants.EventSession5thLengthLong] = 0,
            };

            Analytics.CustomEvent(AnalyticsEventConstants.Event1stLongSessions, sessionParams);
            Data.m_dayTwoLongSessionSended = true;
        }
        else if (!Data.m_dayThreeLongSessionSended)
        {
            var sessionParams = new Dictionary<string, object>
            {
                [AnalyticsEventConstants.EventSession3rdLengthLong] = 1,
                [AnalyticsEventConstants.EventSession4thLengthLong] = 0,
                [AnalyticsEventConstants.EventSession5thLengthLong] = 0,
            };

            Analytics.CustomEvent(AnalyticsEventConstants.Event1stLongSessions, sessionParams);
            Data.m_dayThreeLongSessionSended = true;
        }
    }

    private void FirstSessionInADayEvent()
    {
        // Sends once for the life of the saved record, on the first level completion whose
        // calendar date differs from m_lastLaunch.
        if (Data.m_dayOneEventSended || !(DateTime.Now.Date != Data.m_lastLaunch.Date))
            return;

        Data.m_dayOneEventSended = true;
        var customEventParams = new Dictionary<string, object>()
        {
            [AnalyticsEventConstants.Event3rdRetention] = 1,
            [AnalyticsEventConstants.Event4thRetention] = 1
        };
        Analytics.CustomEvent(AnalyticsEventConstants.Event3rdRetention, customEventParams);
        Analytics.CustomEvent(AnalyticsEventConstants.Event4thRetention, customEventParams);
    }

    private void SetEndEvent(int level)
    {
        // Both logged counters rise on every completion and are saved with Data by Dispose.
        ++Data.m_loggedSession;
        ++Data.m_loggedSet;
        // Time.time counts seconds since startup: a timer start at 10 and a completion at 45 give
        // 35/60 ≈ 0.58 minutes, which passes the half-minute mark.
        if (!m_loggedLongSession && 
            ((Time.time - m_currentLogSessionTime) / 60) > 0.5f)
        {
            m_loggedLongSession = true;
        }
        
        var currentPlayerHolder = Storage.GetPersistence<PlayerScoreHolder>();
        var levelCompleteParams = new Dictionary<string, object>
        {
            [AnalyticsEventConstants.EventLevelCompleteParameterLevelsPlayed] = currentPlayerHolder.Score.LevelBestScores.Count
        };

        Analytics.CustomEvent(AnalyticsEventConstants.EventLevelCompleteName, levelCompleteParams);
    }
    
    private void OneSessionEachThreeDaysEvent()
    {
        // Skips until something has been logged and at least m_logSessionsDays whole days have
        // passed since m_lastLaunch.
        if (Data.m_loggedSession == 0 || (DateTime.Now - Data.m_lastLaunch).Days < m_logSessionsDays)
            return;

        // FindIndex returns the first match, so a duplicate value resolves to its lowest position;
        // only positions 0 to 2 report.
        var logPointIndex = Array.FindIndex(m_sessionsForLog, x => x.Equals(Data.m_loggedSession));
        if(logPointIndex < 0 || logPointIndex > 2)
        {
            return;
        }

        string[] paramsNamesForEvent;
        // Each position changes state differently: 0 resets the logged count to 1, 1 adds 2 to it,
        // and 2 moves m_lastLaunch to now, which restarts the day gate. With an array of {3, 5,
        // 8}, a count of 5 matches position 1 and becomes 7.
        switch (logPointIndex)
        {
            case 0:
                paramsNamesForEvent = new[]
                {
                    AnalyticsEventConstants.Param3rdRetention,
                    AnalyticsEventConstants.Param4thRetention
                };
                Data.m_loggedSession = 1;
                break;
            case 1:
                paramsNamesForEvent = new[]
                {
                    AnalyticsEventConstants.Param5thRetention,
                    AnalyticsEventConstants.Param6thRetention
                };
                Data.m_loggedSession += 2;
                break;
            default:
                paramsNamesForEvent = new[]
                {
                    AnalyticsEventConstants.Param7thRetention,
                    AnalyticsEventConstants.Param8thRetention
                };
                Data.m_lastLaunch = DateTime.Now;
                break;
        }

        // The first name of the pair is sent as 0 and the second as 1.
        var customEventParams = new Dictionary<string, object>
        {
            { paramsNamesForEvent[0], 0 },
            { paramsNamesForEvent[1], 1 }
        };

        Analytics.CustomEvent(AnalyticsEventConstants.Event2ndRetention, customEventParams);
    }

    private void WatchAdsEvent()
    {
        // Only counted here; Dispose reports the total and saves it.
        Data.m_watchedAdsCount++;
    }
    
    private void AdsClickedEvent()
    {
        // The same empty dictionary goes out under two event names for every banner, interstitial
        // or rewarded click.
        var clickParams = new Dictionary<string, object>();
        Analytics.CustomEvent(AnalyticsEventConstants.AdvertisementRewardClickName, clickParams);
        Analytics.CustomEvent("Ads_clicked", clickParams);
    }
    
    private void SaveData()
    {
        // Overwrites the whole file with Data as JSON, the form Init deserializes; IO errors
        // propagate to Dispose.
        File.WriteAllText(SavePath, JsonConvert.SerializeObject(Data));
    }

    private Dictionary<string, object> SetAnalyticsParams(Dictionary<string, object> customEventParams)
    {
        // A null argument gets a new dictionary, and only the return value carries it back to the
        // caller.
        if (customEventParams == null)
            customEventParams = new Dictionary<string, object>();

        var currentPlayerHolder = Storage.GetPersistence<PlayerScoreHolder>();
        // Indexer assignment overwrites existing keys instead of throwing on duplicates. MaxLevel
        // is sent as a string, while the other stats keep their own types.
        customEventParams[AnalyticsEventConstants.EventLevelCompleteParameterLevelsPlayed] = currentPlayerHolder.Score.LevelBestScores.Count;
        customEventParams[AnalyticsEventConstants.EventLevelCompleteParameterMaxLevel] = currentPlayerHolder.Score.MaxLevel.ToString();
        customEventParams[AnalyticsEventConstants.EventLevelCompleteParameterTotalPlayTime] = currentPlayerHolder.Score.TotalPlaytime;
        customEventParams[AnalyticsEventConstants.EventLevelCompleteParameterTotalPlayTimeInMinutes] = currentPlayerHolder.Score.TotalPlaytime / 60;

        
        customEventParams[AnalyticsEventConstants.EventLevelCompleteParameterLevels1_10Avg] = currentPlayerHolder.Score.PlayerLevels1_10Average;
        customEventParams[AnalyticsEventConstants.EventLevelCompleteParameterLevels11_20Avg] = currentPlayerHolder.Score.PlayerLevels11_20Average;
        customEventParams[AnalyticsEventConstants.EventLevelCompleteParameterLevels21_30Avg] = currentPlayerHolder.Score.PlayerLevels21_30Average;
        customEventParams[AnalyticsEventConstants.EventLevelCompleteParameterLevels31_40Avg] = currentPlayerHolder.Score.PlayerLevels31_40Average;
        customEventParams[AnalyticsEventConstants.EventLevelCompleteParameterLevels41_50Avg] = currentPlayerHolder.Score.PlayerLevels41_50Average;
        customEventParams[AnalyticsEventConstants.EventLevelCompleteParameterLevels51_60Avg] = currentPlayerHolder.Score.PlayerLevels51_60Average;
        customEventParams[AnalyticsEventConstants.EventLevelCompleteParameterLevels61_70Avg] = currentPlayerHolder.Score.PlayerLevels61_70Average;
        customEventParams[AnalyticsEventConstants.EventLevelCompleteParameterLevels71_80Avg] = currentPlayerHolder.Score.PlayerLevels71_80Average;
        customEventParams[AnalyticsEventConstants.EventLevelCompleteParameterLevels81_90Avg] = currentPlayerHolder.Score.PlayerLevels81_90Average;
        customEventParams[AnalyticsEventConstants.EventLevelCompleteParameterLevels91_100Avg] = currentPlayerHolder.Score.PlayerLevels91_100Average;

        // The promotion flag is added only when data sharing is on; otherwise this key is not set.
        if (AnalyticsHelper.IsSharingAnalyticsData)
        {
            customEventParams[AnalyticsEventConstants.EventLevelCompleteParameterPlayerIsFromOurPromotion] =
                AnalyticsHelper.IsComeWithOurPromotion;
        }

        return customEventParams;
    }
}
