using System.Collections.Generic;
using Firebase.Analytics;
using Raldetra.Core.Analytics;

// The Firebase analytics back end: events flagged Firebase go to Firebase Analytics once the app is ready.
public class FirebaseAnalyticsManager : AnalyticsManager
{
    protected override AnalyticsType AnalyticsType => AnalyticsType.Firebase;

    protected override bool IsInitialized => FirebaseManager.Instance != null && FirebaseManager.Instance.IsReady.Value;

    protected override void SendEvent(string customEvent, Dictionary<string, object> customEventParams = null)
    {
        FirebaseAnalytics.LogEvent(customEvent, customEventParams);
    }
}
