/*
 * Wraps another IAds implementation and passes its properties, events and most calls through
 * unchanged, adding a guard only around rewarded videos. The constructor subscribes to each event
 * of the wrapped service and re-raises it from the proxy. TryShowRewardedVideo first asks
 * GetCantShow. While a rewarded video is under way, a new request is closed at once. Otherwise the
 * busy flag is raised and the wrapped call gets callbacks that clear the flag and record the time
 * on close or on error.
 */
using System;
using Raldetra.Core.Ads;
using Raldetra.Core.Analytics;
using UnityEngine;
using Zenject;

namespace Modules.Core.Modules.Scripts.Proxies
{
    public class RaldetraAdsProxy : IAds
    {
        public enum CantShowReason
        {
            None = 0,
			UnderShowing = 1,
            NotAvailable = 2,
			Timer = 3
        }
        
#pragma warning disable CS0067
        public event Action<bool> EventRewardedVideoAvailabilityChanged;
        public event Action EventRewardedVideoAdShowFailed;
        public event Action EventRewardedVideoAdStarted;
        public event Action EventRewardedVideoAdRewarded;
        public event Action EventRewardedVideoAdClicked;
        public event Action EventRewardedVideoAdRequested;
        public event Action EventRewardedVideoAdCanceled;
        public event Action EventRewardedVideoAdClosed;
        public event Action EventInterstitialAdRequested;
        public event Action EventInterstitialAdClicked;
        public event Action EventInterstitialAdClosed;
        public event Action EventInterstitialAdShowFailed;
        public event Action EventBannerAdClicked;
        public event Action EventBannerAdLoaded;
#pragma warning restore CS0067

        /// <summary>
        /// These skip flags read and write the wrapped service directly, so a value set here is
        /// what the wrapped service sees.
        /// </summary>
        public bool IsSkipRewardedVideo { get => Ads.IsSkipRewardedVideo; set => Ads.IsSkipRewardedVideo = value; }
        public bool IsRewardedVideoAvailable => Ads.IsRewardedVideoAvailable;
        public bool IsSkipInterstitial { get => Ads.IsSkipInterstitial; set => Ads.IsSkipInterstitial = value; }
        public bool IsInterstitialAvailable => Ads.IsInterstitialAvailable;

        /// <summary>
        /// Raised just before the wrapped show call and lowered in OnCloseOnce; while it is true,
        /// further rewarded requests are turned away.
        /// </summary>
        private bool IsUnderShowing { get; set; }
        /// <summary>
        /// Stamped with Time.realtimeSinceStartup, which is unscaled time, so it does not drift
        /// when Time.timeScale changes.
        /// </summary>
        private float LastShowingTime { get; set; }
        private IAds Ads { get; set; }
        
        [Inject] private UIManager UiManager { get; }
        [Inject] private IAnalytics Analytics { get; }

        public RaldetraAdsProxy(IAds ads)
        {
            Ads = ads;
            // The wrapped service's events are the proxy's.
            ads.EventRewardedVideoAvailabilityChanged += available => EventRewardedVideoAvailabilityChanged?.Invoke(available);
            ads.EventRewardedVideoAdShowFailed += () => EventRewardedVideoAdShowFailed?.Invoke();
            ads.EventRewardedVideoAdStarted += () => EventRewardedVideoAdStarted?.Invoke();
            ads.EventRewardedVideoAdRewarded += () => EventRewardedVideoAdRewarded?.Invoke();
            ads.EventRewardedVideoAdClicked += () => EventRewardedVideoAdClicked?.Invoke();
            ads.EventRewardedVideoAdRequested += () => EventRewardedVideoAdRequested?.Invoke();
            ads.EventRewardedVideoAdCanceled += () => EventRewardedVideoAdCanceled?.Invoke();
            ads.EventRewardedVideoAdClosed += () => EventRewardedVideoAdClosed?.Invoke();
            ads.EventInterstitialAdRequested += () => EventInterstitialAdRequested?.Invoke();
            ads.EventInterstitialAdClicked += () => EventInterstitialAdClicked?.Invoke();
            ads.EventInterstitialAdClosed += () => EventInterstitialAdClosed?.Invoke();
            ads.EventInterstitialAdShowFailed += () => EventInterstitialAdShowFailed?.Invoke();
            ads.EventBannerAdClicked += () => EventBannerAdClicked?.Invoke();
            ads.EventBannerAdLoaded += () => EventBannerAdLoaded?.Invoke();
        }

        public void TryShowRewardedVideo(
            Action onClosed, 
            Action onFinished, 
            Action onFinishedSuccess, 
            Action<string> onError, 
            string placement
        )
        {
            var cantShow = GetCantShow();
            // Only UnderShowing stops the request here; a NotAvailable result still goes on to the
            // wrapped service, which decides what to do.
            if (cantShow == CantShowReason.UnderShowing)
            {   
                // Example: a second call made while the first ad is open gets its onClosed invoked
                // right away, and the flag and timestamp are left as they were.
                onClosed?.Invoke();
                return;
            }
            
            // Set before the wrapped call, so a request that arrives during that call is already
            // seen as under way.
            IsUnderShowing = true;
            
            // The shared close path clears the flag before invoking the caller's onClosed, so that
            // callback may start another rewarded video.
            void OnCloseOnce()
            {
                IsUnderShowing = false;
                onClosed?.Invoke();
                LastShowingTime = Time.realtimeSinceStartup;
            }

            Ads.TryShowRewardedVideo(
                OnCloseOnce, 
                onFinished, 
                () =>
                {
                    onFinishedSuccess?.Invoke();
                }, 
                code =>
                {
                    // The error path reports the code first and then runs the close logic, so the
                    // flag is cleared and the caller still receives onClosed after onError.
                    onError?.Invoke(code);
                    OnCloseOnce();
                }, 
                placement
            );
        }

        public bool ShowInterstitial(string placement = null)
        {
            return Ads.ShowInterstitial(placement);
        }

        public void DisplayBanner()
        {
            Ads.DisplayBanner();
        }

        public void HideBanner()
        {
            Ads.HideBanner();
        }

        public void ClearInterstitialTimer()
        {
            Ads.ClearInterstitialTimer();
        }

        public void StopInterstitialCooldown()
        {
            Ads.StopInterstitialCooldown();
        }

        public void OnShareAdsDataValueSet(AnalyticsStatus status)
        {
            Ads.OnShareAdsDataValueSet(status);
        }

        private CantShowReason GetCantShow()
        {
            // The busy check comes before availability, so a request during a show reports
            // UnderShowing even when no video is available.
            if (IsUnderShowing)
            {
                return CantShowReason.UnderShowing;
            }
            
            if (!IsRewardedVideoAvailable)
            {
                return CantShowReason.NotAvailable;
            }
            
            return CantShowReason.None;
        }

        public bool IsBannerLoaded => Ads.IsBannerLoaded;
    }
}
