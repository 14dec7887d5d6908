 /*
  * IAnalytics with no analytics backend behind it: each event, with the default parameters of the
  * ParametersFiller functions when asked, and the share status are written to the log, so code that
  * depends on IAnalytics can run and be followed.
  */
 using System;
using System.Collections.Generic;
using Raldetra.Core.Analytics;
using UnityEngine;

namespace Modules.Core.Scripts
{
    public class RaldetraAnalitycsDummy : IAnalytics
    {
        public List<Func<Dictionary<string, object>, Dictionary<string, object>>> ParametersFiller { get; } =
            new List<Func<Dictionary<string, object>, Dictionary<string, object>>>();

        public void CustomEvent(string eventName, Dictionary<string, object> parameters = default, AnalyticsType analyticsType = AnalyticsType.Default,
            bool trackDefaultParams = true)
        {
            var analyticsEvent = new AnalyticsEvent(eventName);
            if (parameters != null)
            {
                foreach (var parameter in parameters)
                {
                    analyticsEvent.AddParameter(parameter.Key, parameter.Value);
                }
            }
            CustomEvent(analyticsEvent, analyticsType, trackDefaultParams);
        }

        public void CustomEvent(AnalyticsEvent analyticsEvent, AnalyticsType analyticsType = AnalyticsType.Default, bool trackDefaultParams = true)
        {
            var parameters = analyticsEvent.Parameters;
            if (trackDefaultParams)
            {
                ParametersFiller.ForEach(filler => parameters = filler(parameters));
            }
            Debug.Log($"[Analytics {analyticsType}] {analyticsEvent.Name} {{{string.Join(", ", parameters)}}}");
        }

        public void OnShareAnalyticsDataValueSet(AnalyticsStatus status)
        {
            Debug.Log($"[Analytics] share data: {status}");
        }
    }
}
