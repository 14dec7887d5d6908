using System.Collections.Generic;
using System.Linq;
using Raldetra.Core.Analytics;

namespace Raldetra.Analytics.Appsflyer
{
    // The AppsFlyer analytics back end: events flagged Appsflyer go to AppsFlyer in-app events.
    public class AppsflyerAnalyticsManager : AnalyticsManager
    {
        protected override AnalyticsType AnalyticsType => AnalyticsType.Appsflyer;

        protected override bool IsInitialized => true;

        protected override void SendEvent(string customEvent, Dictionary<string, object> customEventParams = null)
        {
            AppsFlyer.sendEvent(customEvent, customEventParams.ToDictionary(pair => pair.Key, pair => $"{pair.Value}"));
        }
    }
}
