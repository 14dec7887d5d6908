/*
 * Wraps another IAnalytics and exposes the same event calls, plus a list of functions that each
 * map a parameter dictionary to a dictionary, used to add default parameters to events.
 */
using System;
using System.Collections.Generic;
using Raldetra.Core.Analytics;

namespace Raldetra.Core.Modules.Scripts.Proxies
{
	public class RaldetraAnalyticsProxy : IAnalytics
	{
		/// <summary>
		/// The getter-only property exposes the list itself, so callers can still add or remove
		/// fillers after construction.
		/// </summary>
		public List<Func<Dictionary<string, object>, Dictionary<string, object>>> ParametersFiller { get; }

		private IAnalytics Analytics { get; }

		public RaldetraAnalyticsProxy(IAnalytics analytics)
		{
			Analytics = analytics;
			ParametersFiller = new List<Func<Dictionary<string, object>, Dictionary<string, object>>>();
		}

		/// <summary>
		/// Parameters default to null, and the target is every AnalyticsType flag unless given;
		/// trackDefaultParams chooses whether default parameters are added.
		/// </summary>
		public void CustomEvent(string eventName, Dictionary<string, object> parameters = null, AnalyticsType analyticsType = AnalyticsType.All, bool trackDefaultParams = true)
		{
			Analytics.CustomEvent(eventName, trackDefaultParams ? SetDefaultParameters(parameters) : parameters, analyticsType, trackDefaultParams);
		}

		public void CustomEvent(AnalyticsEvent analyticsEvent, AnalyticsType analyticsType = AnalyticsType.All, bool trackDefaultParams = true)
		{
			CustomEvent(analyticsEvent.Name, analyticsEvent.Parameters, analyticsType, trackDefaultParams);
		}

		public void OnShareAnalyticsDataValueSet(AnalyticsStatus status)
		{
			Analytics.OnShareAnalyticsDataValueSet(status);
		}

		private Dictionary<string, object> SetDefaultParameters(Dictionary<string, object> customEventParams)
		{
			var parameters = customEventParams ?? new Dictionary<string, object>();
			ParametersFiller.ForEach(filler => parameters = filler(parameters));
			return parameters;
		}
	}
}
