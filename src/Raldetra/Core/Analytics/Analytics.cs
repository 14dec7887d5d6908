/*
 * The game's IAnalytics: adds the default parameters of the ParametersFiller functions (unless told
 * not to) and hands each event to the analytics back ends (AnalyticsManager) that its AnalyticsType
 * flags name. Events are sent only while analytics data may be shared; the consent state is passed on
 * to every back end.
 */
using System;
using System.Collections.Generic;

namespace Raldetra.Core.Analytics
{
    public class Analytics : IAnalytics
    {
        private AnalyticsStatus m_status = AnalyticsStatus.Enabled;

        public List<Func<Dictionary<string, object>, Dictionary<string, object>>> ParametersFiller { get; } =
            new List<Func<Dictionary<string, object>, Dictionary<string, object>>>();

        public void CustomEvent(string eventName, Dictionary<string, object> parameters = null, AnalyticsType analyticsType = AnalyticsType.Default,
            bool trackDefaultParams = true)
        {
            if (!m_status.IsEnabled())
            {
                return;
            }

            parameters = parameters ?? new Dictionary<string, object>();
            if (trackDefaultParams)
            {
                ParametersFiller.ForEach(filler => parameters = filler(parameters));
            }

            foreach (var manager in AnalyticsManager.Managers)
            {
                manager.CustomEvent(eventName, parameters, analyticsType);
            }
        }

        public void CustomEvent(AnalyticsEvent analyticsEvent, AnalyticsType analyticsType = AnalyticsType.Default, bool trackDefaultParams = true)
        {
            CustomEvent(analyticsEvent.Name, analyticsEvent.Parameters, analyticsType, trackDefaultParams);
        }

        public void OnShareAnalyticsDataValueSet(AnalyticsStatus status)
        {
            m_status = status;
            foreach (var manager in AnalyticsManager.Managers)
            {
                manager.OnShareAnalyticsDataValueSet(status);
            }
        }
    }
}
