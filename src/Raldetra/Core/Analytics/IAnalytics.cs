/*
 * Sends named events with optional parameters to the analytics targets chosen by flags. Both
 * overloads default to AnalyticsType.Default, which is Facebook plus Amplitude, and they track
 * default parameters unless told not to. The service also receives the consent state.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Il2CppDummyDll;
namespace Raldetra.Core.Analytics
{
	[Token(Token = "0x2000035")]
	public interface IAnalytics
	{
		[Token(Token = "0x60000CA")]
		void CustomEvent(string eventName, [Optional] Dictionary<string, object> parameters, AnalyticsType analyticsType = AnalyticsType.Default, bool trackDefaultParams = true);

		[Token(Token = "0x60000CB")]
		void CustomEvent(AnalyticsEvent analyticsEvent, AnalyticsType analyticsType = AnalyticsType.Default, bool trackDefaultParams = true);

		[Token(Token = "0x60000CC")]
		void OnShareAnalyticsDataValueSet(AnalyticsStatus status);

		/// <summary>
		/// Only a getter, but the returned list is mutable, so callers can add functions that each
		/// take a parameter dictionary and return one.
		/// </summary>
		[Token(Token = "0x17000020")]
		List<Func<Dictionary<string, object>, Dictionary<string, object>>> ParametersFiller
		{
			[Token(Token = "0x60000C9")]
			get;
		}
	}
}
