/*
 * Marks analytics targets as bit flags so one value can name several.
 */
using System;
using Il2CppDummyDll;
namespace Raldetra.Core.Analytics
{
	[Token(Token = "0x2000034")]
	[Flags]
	public enum AnalyticsType
	{
		[Token(Token = "0x4000061")]
		Facebook = 1,
		[Token(Token = "0x4000062")]
		Firebase = 4,
		[Token(Token = "0x4000063")]
		Appsflyer = 8,
		[Token(Token = "0x4000064")]
		Amplitude = 16,
		/// <summary>
		/// 12 is Firebase (4) plus Appsflyer (8).
		/// </summary>
		[Token(Token = "0x4000065")]
		UA = 12,
		/// <summary>
		/// 17 is Facebook (1) plus Amplitude (16).
		/// </summary>
		[Token(Token = "0x4000066")]
		Default = 17,
		/// <summary>
		/// 29 is 1 + 4 + 8 + 16, every named target; bit 2 is unused.
		/// </summary>
		[Token(Token = "0x4000067")]
		All = 29
	}
}
