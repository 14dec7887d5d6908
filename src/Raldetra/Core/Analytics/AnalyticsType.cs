/*
 * Marks analytics targets as bit flags so one value can name several.
 */
using System;
namespace Raldetra.Core.Analytics
{
	[Flags]
	public enum AnalyticsType
	{
		Facebook = 1,
		Firebase = 4,
		Appsflyer = 8,
		Amplitude = 16,
		/// <summary>
		/// 12 is Firebase (4) plus Appsflyer (8).
		/// </summary>
		UA = 12,
		/// <summary>
		/// 17 is Facebook (1) plus Amplitude (16).
		/// </summary>
		Default = 17,
		/// <summary>
		/// 29 is 1 + 4 + 8 + 16, every named target; bit 2 is unused.
		/// </summary>
		All = 29
	}
}
