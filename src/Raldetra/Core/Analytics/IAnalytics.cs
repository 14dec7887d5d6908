/*
 * Sends named events with optional parameters to the analytics targets chosen by flags. Both
 * overloads default to AnalyticsType.Default, which is Facebook plus Amplitude, and they track
 * default parameters unless told not to. The service also receives the consent state.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
namespace Raldetra.Core.Analytics
{
	public interface IAnalytics
	{
		void CustomEvent(string eventName, [Optional] Dictionary<string, object> parameters, AnalyticsType analyticsType = AnalyticsType.Default, bool trackDefaultParams = true);

		void CustomEvent(AnalyticsEvent analyticsEvent, AnalyticsType analyticsType = AnalyticsType.Default, bool trackDefaultParams = true);

		void OnShareAnalyticsDataValueSet(AnalyticsStatus status);

		/// <summary>
		/// Only a getter, but the returned list is mutable, so callers can add functions that each
		/// take a parameter dictionary and return one.
		/// </summary>
		List<Func<Dictionary<string, object>, Dictionary<string, object>>> ParametersFiller
		{
			get;
		}
	}
}
