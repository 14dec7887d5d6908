/*
 * Plain record of launch times, session and watched-ad counts, and one-time flags for the day-one
 * and long-session events; it has only public fields and no logic, so whatever fills and saves it
 * lies elsewhere.
 */
using System;
using System.Runtime.CompilerServices;

using Raldetra.RaldetraAds;
using Newtonsoft.Json;

using Raldetra.Ads;
using Raldetra.Core.Analytics;
using Raldetra.Core.Ads;
using Raldetra.Storage;

using UnityEngine;

using Zenject;

public class AnalyticsData
{
    public DateTime m_firstLaunch;
    public DateTime m_lastLaunch;
    public int m_loggedSession;
    public int m_sessionsCount;

    public int m_loggedSet;
    public int m_watchedAdsCount;
    public int m_loggedWatchedAds;

    public bool m_dayOneEventSended;

    public bool m_dayOneLongSessionSended;
    public bool m_dayTwoLongSessionSended;
    public bool m_dayThreeLongSessionSended;

    public bool m_wasDay1Retention;
}
