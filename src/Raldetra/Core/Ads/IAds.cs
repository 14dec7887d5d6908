/*
 * Declares the ad service the game calls to show rewarded videos, interstitials and banners.
 * Callers can read availability flags before showing an ad, or subscribe to the events to follow
 * each ad's life from request to close. Rewarded videos report their outcome through the callbacks
 * passed to TryShowRewardedVideo. Interstitials report theirs through ShowInterstitial's bool
 * result. The consent state from analytics is passed in through OnShareAdsDataValueSet.
 */
using System;
using System.Runtime.InteropServices;
using Raldetra.Core.Analytics;
using Il2CppDummyDll;
namespace Raldetra.Core.Ads
{
	[Token(Token = "0x2000040")]
	public interface IAds
	{
		/// <summary>
		/// Has a setter as well as a getter, so callers can switch this flag at run time.
		/// </summary>
		[Token(Token = "0x1700002F")]
		bool IsSkipRewardedVideo
		{
			[Token(Token = "0x6000151")]
			get;
			[Token(Token = "0x6000152")]
			set;
		}

		[Token(Token = "0x17000030")]
		bool IsRewardedVideoAvailable
		{
			[Token(Token = "0x6000153")]
			get;
		}

		[Token(Token = "0x17000031")]
		bool IsSkipInterstitial
		{
			[Token(Token = "0x6000154")]
			get;
			[Token(Token = "0x6000155")]
			set;
		}

		[Token(Token = "0x17000032")]
		bool IsInterstitialAvailable
		{
			[Token(Token = "0x6000156")]
			get;
		}

		[Token(Token = "0x17000033")]
		bool IsBannerLoaded
		{
			[Token(Token = "0x600015E")]
			get;
		}

		/// <summary>
		/// Passes the new availability as its bool, so subscribers need not read
		/// IsRewardedVideoAvailable again.
		/// </summary>
		[Token(Token = "0x14000022")]
		event Action<bool> EventRewardedVideoAvailabilityChanged;

		[Token(Token = "0x14000023")]
		event Action EventRewardedVideoAdShowFailed;

		[Token(Token = "0x14000024")]
		event Action EventRewardedVideoAdRequested;

		[Token(Token = "0x14000025")]
		event Action EventRewardedVideoAdStarted;

		[Token(Token = "0x14000026")]
		event Action EventRewardedVideoAdRewarded;

		[Token(Token = "0x14000027")]
		event Action EventRewardedVideoAdClicked;

		[Token(Token = "0x14000028")]
		event Action EventRewardedVideoAdCanceled;

		[Token(Token = "0x14000029")]
		event Action EventRewardedVideoAdClosed;

		[Token(Token = "0x1400002A")]
		event Action EventInterstitialAdRequested;

		[Token(Token = "0x1400002B")]
		event Action EventInterstitialAdClicked;

		[Token(Token = "0x1400002C")]
		event Action EventInterstitialAdClosed;

		[Token(Token = "0x1400002D")]
		event Action EventInterstitialAdShowFailed;

		[Token(Token = "0x1400002E")]
		event Action EventBannerAdClicked;

		[Token(Token = "0x1400002F")]
		event Action EventBannerAdLoaded;

		/// <summary>
		/// Takes separate callbacks for closing, finishing, a successful finish and an error; the
		/// error callback receives a string, and placement comes last.
		/// </summary>
		[Token(Token = "0x6000157")]
		void TryShowRewardedVideo(Action onClosed, Action onFinished, Action onFinishedSuccess, Action<string> onError, string placement);

		/// <summary>
		/// Callers may leave out placement because it is marked optional, and the call returns a
		/// bool.
		/// </summary>
		[Token(Token = "0x6000158")]
		bool ShowInterstitial([Optional] string placement);

		[Token(Token = "0x6000159")]
		void DisplayBanner();

		[Token(Token = "0x600015A")]
		void HideBanner();

		[Token(Token = "0x600015B")]
		void ClearInterstitialTimer();

		[Token(Token = "0x600015C")]
		void StopInterstitialCooldown();

		/// <summary>
		/// Takes the analytics consent type, so the value can also be Awaiting, not only Enabled or
		/// Disabled.
		/// </summary>
		[Token(Token = "0x600015D")]
		void OnShareAdsDataValueSet(AnalyticsStatus status);
	}
}
