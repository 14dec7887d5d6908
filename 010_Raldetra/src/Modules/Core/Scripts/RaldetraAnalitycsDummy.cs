 /*
  * No-op IAnalytics implementation. Both CustomEvent overloads and the share-status callback
  * return without doing anything, so code that depends on IAnalytics can run with no analytics
  * backend behind it.
  */
 using System;
using System.Collections.Generic;
using Raldetra.Core.Analytics;

namespace Modules.Core.Scripts
{
    public class RaldetraAnalitycsDummy : IAnalytics
    {
        public List<Func<Dictionary<string, object>, Dictionary<string, object>>> ParametersFiller { get; }
        public void CustomEvent(string eventName, Dictionary<string, object> parameters = default, AnalyticsType analyticsType = AnalyticsType.Default,
            bool trackDefaultParams = true)
        {
        }

        public void CustomEvent(AnalyticsEvent analyticsEvent, AnalyticsType analyticsType = AnalyticsType.Default, bool trackDefaultParams = true)
        {
        }

        public void OnShareAnalyticsDataValueSet(AnalyticsStatus status)
        {
        }
    }
}
