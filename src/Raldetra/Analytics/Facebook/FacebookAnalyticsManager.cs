using System.Collections.Generic;
using Facebook.Unity;
using Raldetra.Core.Analytics;

namespace Raldetra.Analytics.Facebook
{
    // The Facebook analytics back end: events flagged Facebook go to Facebook app events once the SDK is initialised.
    public class FacebookAnalyticsManager : AnalyticsManager
    {
        protected override AnalyticsType AnalyticsType => AnalyticsType.Facebook;

        protected override bool IsInitialized => FB.IsInitialized;

        protected override void SendEvent(string customEvent, Dictionary<string, object> customEventParams = null)
        {
            FB.LogAppEvent(customEvent, customEventParams);
        }
    }
}
