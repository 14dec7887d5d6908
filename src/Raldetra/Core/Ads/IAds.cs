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
namespace Raldetra.Core.Ads
{
	public interface IAds
	{
		/// <summary>
		/// Has a setter as well as a getter, so callers can switch this flag at run time.
		/// </summary>
		bool IsSkipRewardedVideo
		{
			get;
			set;
		}

		bool IsRewardedVideoAvailable
		{
			get;
		}

		bool IsSkipInterstitial
		{
			get;
			set;
		}

		bool IsInterstitialAvailable
		{
			get;
		}

		bool IsBannerLoaded
		{
			get;
		}

		/// <summary>
		/// Passes the new availability as its bool, so subscribers need not read
		/// IsRewardedVideoAvailable again.
		/// </summary>
		event Action<bool> EventRewardedVideoAvailabilityChanged;

		event Action EventRewardedVideoAdShowFailed;

		event Action EventRewardedVideoAdRequested;

		event Action EventRewardedVideoAdStarted;

		event Action EventRewardedVideoAdRewarded;

		event Action EventRewardedVideoAdClicked;

		event Action EventRewardedVideoAdCanceled;

		event Action EventRewardedVideoAdClosed;

		event Action EventInterstitialAdRequested;

		event Action EventInterstitialAdClicked;

		event Action EventInterstitialAdClosed;

		event Action EventInterstitialAdShowFailed;

		event Action EventBannerAdClicked;

		event Action EventBannerAdLoaded;

		/// <summary>
		/// Takes separate callbacks for closing, finishing, a successful finish and an error; the
		/// error callback receives a string, and placement comes last.
		/// </summary>
		void TryShowRewardedVideo(Action onClosed, Action onFinished, Action onFinishedSuccess, Action<string> onError, string placement);

		/// <summary>
		/// Callers may leave out placement because it is marked optional, and the call returns a
		/// bool.
		/// </summary>
		bool ShowInterstitial([Optional] string placement);

		void DisplayBanner();

		void HideBanner();

		void ClearInterstitialTimer();

		void StopInterstitialCooldown();

		/// <summary>
		/// Takes the analytics consent type, so the value can also be Awaiting, not only Enabled or
		/// Disabled.
		/// </summary>
		void OnShareAdsDataValueSet(AnalyticsStatus status);
	}
}
