/*
 * Wraps an ad SDK behind a common base class. The public calls (TryShowRewardedVideo,
 * ShowInterstitial, DisplayBanner) check config and readiness, then either hand off to the
 * subclass's show method or skip the ad and fire the completion path directly. Subclasses report
 * SDK outcomes through the protected *Event methods, which run the caller's stored callbacks,
 * raise the public events and log failures to analytics. Interstitials get a cooldown after every
 * close and a bounded, timer-driven reload after load failures. Both timers are UniRx
 * subscriptions delivered on the main thread and disposed in Dispose.
 */
using System;
using Zenject;
using UniRx;
using Raldetra.Core.Analytics;


namespace Raldetra.Core.Ads
{
    public abstract class AbstractAdManager : IAds, IInitializable, IDisposable
    {
        [Inject] protected AbstractAdConfig m_adsConfig;
        [Inject] protected IAnalytics m_analytics;

        protected string m_placement;
        protected bool m_isBannerLoaded;

        /// <summary>
        /// Counts interstitial load failures since the last ready report; it is compared with the
        /// config maximum and reset by InterstitialAdReadyEvent.
        /// </summary>
        private int m_interstitialReloadAttempts;
        /// <summary>
        /// Set on every interstitial close and cleared by the cooldown timer,
        /// ClearInterstitialTimer or StopInterstitialCooldown; while set, ShowInterstitial does
        /// nothing.
        /// </summary>
        private bool m_isInterstitialCooldown;
        /// <summary>
        /// Makes RewardedVideoAdClosedEvent run its callbacks at most once per TryShowRewardedVideo
        /// call, which resets it.
        /// </summary>
        private bool m_rewardedVideoAdClosed;
        /// <summary>
        /// Read on close to decide whether the canceled event is raised, so a reward must be
        /// reported before the close.
        /// </summary>
        private bool m_rewardedVideoAdRewarded;
        /// <summary>
        /// These hold the callbacks from the latest TryShowRewardedVideo call; each call overwrites
        /// them and nothing clears them after a close.
        /// </summary>
        private Action m_onRewardedVideoAdClosedCommonAction;
        private Action m_onRewardedVideoAdFinishedCommonAction;
        private Action m_onRewardedVideoAdFinishedSuccessAction;
        private Action<string> m_onRewardedVideoAdErrorAction;
        /// <summary>
        /// Timer handles are nulled when their timers fire, so Dispose only stops timers that are
        /// still pending.
        /// </summary>
        private IDisposable m_interCooldown;
        private IDisposable m_interReload;

        //ad
        public event Action<bool> EventRewardedVideoAvailabilityChanged;
        public event Action EventRewardedVideoAdRequested;
        public event Action EventRewardedVideoAdStarted;
        public event Action EventRewardedVideoAdShowFailed;
        public event Action EventRewardedVideoAdClicked;
        public event Action EventRewardedVideoAdRewarded;
        public event Action EventRewardedVideoAdCanceled;
        public event Action EventRewardedVideoAdClosed;
        public event Action EventInterstitialAdRequested;
        public event Action EventInterstitialAdClicked;
        public event Action EventInterstitialAdClosed;
        public event Action EventInterstitialAdShowFailed;
        public event Action EventBannerAdClicked;
        public event Action EventBannerAdLoaded;

        public bool IsSkipRewardedVideo { get; set; }
        public bool IsRewardedVideoAvailable => IsRewardedVideoReady();
        public bool IsBannerLoaded => m_isBannerLoaded;
        public bool IsSkipInterstitial { get; set; }
        public bool IsInterstitialAvailable => IsInterstitialReady();
        protected bool IsShareAdsData => SendStatus.IsEnabled();

        [InjectOptional]
        protected AnalyticsStatus SendStatus { get; private set; }


        #region Public Methods
        public void Initialize()
        {
            OnInitialize();
        }

        public void Dispose()
        {
            TryStop(m_interCooldown);
            TryStop(m_interReload);
        }

        /// <summary>
        /// The callbacks are stored and the flags reset before the branch, so the fallback path
        /// below reaches the caller through the same event methods.
        /// </summary>
        public void TryShowRewardedVideo(Action closedCommonAction, Action finishedCommonAction, Action finishedSuccessAction, Action<string> errorAction, string placement)
        {
            m_onRewardedVideoAdClosedCommonAction = closedCommonAction;
            m_onRewardedVideoAdFinishedCommonAction = finishedCommonAction;
            m_onRewardedVideoAdFinishedSuccessAction = finishedSuccessAction;
            m_onRewardedVideoAdErrorAction = errorAction;

            m_rewardedVideoAdClosed = false;
            m_rewardedVideoAdRewarded = false;

            // HasAds is true when either format is ready, so this branch is also taken when only
            // an interstitial is loaded.
            if (HasAds() && IsSkipRewardedVideo == false)
            {
                m_placement = placement;

                ShowRewardedVideo();
            }
            else
            {
                // With ads off, skipped or nothing ready, a failure is logged and then a reward
                // followed by a close is simulated. The caller's success, closed and finished
                // callbacks all run, and the canceled event is not raised.
                OnAdFailedEvent(AdStatus.RewardedShowFailed, AdStatus.EmptyApiUsageError);

                RewardedVideoAdRewardedEvent();
                RewardedVideoAdClosedEvent();
            }
        }

        /// <summary>
        /// Static so code without a manager instance can report failures too; it does nothing when
        /// analytics is null and sends error_code and placement as parameters.
        /// </summary>
        public static void OnAdFailedEvent(IAnalytics analytics, string eventName, string errorCode, string placement = AdStatus.Empty)
        {
            if (analytics == null)
            {
                return;
            }

            var ad = new AdFailedImpression
            {
                ErrorCode = errorCode,
                Placement = placement
            };

            analytics.CustomEvent(new AnalyticsEvent(eventName).AddParameter("error_code", ad.ErrorCode).AddParameter("placement", ad.Placement));
        }

        private void OnAdFailedEvent(string eventName, string errorCode, string placement = AdStatus.Empty)
        {
            OnAdFailedEvent(m_analytics, eventName, errorCode, placement);
        }

        /// <summary>
        /// Returns the readiness read before any attempt, not whether an ad was shown. For example,
        /// with InterstitialTimeout 30, a fallback close starts a 30-second cooldown, and calls
        /// during that time neither show nor report anything.
        /// </summary>
        public bool ShowInterstitial(string placement)
        {
            var isAvailable = IsInterstitialAvailable;

            if (HasAds() && m_isInterstitialCooldown == false && IsSkipInterstitial == false)
            {
                m_placement = placement;

                ShowInterstitial();
            }
            else if (m_isInterstitialCooldown == false)
            {
                // The close runs before the failure, so the fallback path also starts a cooldown.
                InterstitialAdClosedEvent();
                InterstitialAdShowFailedEvent(AdStatus.EmptyApiUsageError);
            }

            return isAvailable;
        }

        public void DisplayBanner()
        {
            ShowBanner();
        }

        /// <summary>
        /// Clears only the flag; a pending cooldown timer still fires later and calls
        /// LoadInterstitial.
        /// </summary>
        public void ClearInterstitialTimer()
        {
            m_isInterstitialCooldown = false;
        }

        /// <summary>
        /// Also disposes the pending cooldown timer, so no later LoadInterstitial comes from it.
        /// </summary>
        public void StopInterstitialCooldown()
        {
            ClearInterstitialTimer();

            TryStop(m_interCooldown);
            m_interCooldown = null;
        }

        public virtual void OnShareAdsDataValueSet(AnalyticsStatus status)
        {
            SendStatus = status;
        }
        #endregion

        #region Reward Ad
        /// <summary>
        /// The base only raises the requested event; an override that does not call base skips that
        /// event.
        /// </summary>
        protected virtual void ShowRewardedVideo()
        {
            EventRewardedVideoAdRequested?.Invoke();
        }

        protected void RewardedVideoAvailabilityChangedEvent(bool isAvailable)
        {
            EventRewardedVideoAvailabilityChanged?.Invoke(isAvailable);
        }

        protected void RewardedVideoAdOpenedEvent()
        {
            EventRewardedVideoAdStarted?.Invoke();
        }

        protected void RewardedVideoAdClickedEvent()
        {
            EventRewardedVideoAdClicked?.Invoke();
        }

        /// <summary>
        /// Order: the caller's closed callback, the finished callback, the public closed event,
        /// then canceled if no reward arrived; the placement is cleared last.
        /// </summary>
        protected void RewardedVideoAdClosedEvent()
        {
            if (m_rewardedVideoAdClosed)
            {
                return;
            }

            m_rewardedVideoAdClosed = true;

            m_onRewardedVideoAdClosedCommonAction?.Invoke();
            m_onRewardedVideoAdFinishedCommonAction?.Invoke();


            EventRewardedVideoAdClosed?.Invoke();

            if (m_rewardedVideoAdRewarded == false)
            {
                EventRewardedVideoAdCanceled?.Invoke();
            }

            m_placement = null;
        }

        /// <summary>
        /// Not guarded, so each call runs the success callback and the event again.
        /// </summary>
        protected void RewardedVideoAdRewardedEvent()
        {
            m_rewardedVideoAdRewarded = true;

            m_onRewardedVideoAdFinishedSuccessAction?.Invoke();
            EventRewardedVideoAdRewarded?.Invoke();
        }

        /// <summary>
        /// Does not close the flow or clear m_placement; the analytics placement falls back to the
        /// default.
        /// </summary>
        protected void RewardedVideoAdShowFailedEvent(string errorCode)
        {
            m_onRewardedVideoAdErrorAction?.Invoke(errorCode);
            EventRewardedVideoAdShowFailed?.Invoke();
            OnAdFailedEvent(m_analytics, AdStatus.RewardedShowFailed, errorCode);
        }
        #endregion

        #region Interstitial Ad
        protected virtual void ShowInterstitial()
        {
            EventInterstitialAdRequested?.Invoke();
        }

        /// <summary>
        /// Example with a maximum of 3: the first and second failures schedule a reload and the
        /// third does not. The counter keeps rising until a ready report resets it.
        /// </summary>
        protected void InterstitialAdLoadFailedEvent()
        {
            m_interstitialReloadAttempts++;

            if (m_interstitialReloadAttempts < m_adsConfig.InterstitialReloadMaxAttempts)
            {
                ReloadInterstitial();
            }
        }

        protected void InterstitialAdShowFailedEvent(string errorCode)
        {
            EventInterstitialAdShowFailed?.Invoke();
            OnAdFailedEvent(m_analytics, AdStatus.FullScreenShow, errorCode);
        }

        protected void InterstitialAdClosedEvent()
        {
            // The cooldown starts before the event is raised, so handlers already see the flag as
            // set.
            CoolDownInterstitial();

            EventInterstitialAdClosed?.Invoke();
        }

        protected void InterstitialAdReadyEvent()
        {
            m_interstitialReloadAttempts = 0;
        }

        protected void InterstitialAdClickedEvent()
        {
            EventInterstitialAdClicked?.Invoke();
        }
        #endregion

        #region Banner Ad
        protected void BannerAdLoadedEvent()
        {
            EventBannerAdLoaded?.Invoke();
        }

        protected void BannerAdClickedEvent()
        {
            EventBannerAdClicked?.Invoke();
        }

        protected void BannerAdLoadFailedEvent(string errorCode)
        {
            OnAdFailedEvent(AdStatus.AdLoadFailed, errorCode);
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Needs the config switch plus readiness of either format, not of the format being
        /// requested.
        /// </summary>
        private bool HasAds()
        {
            return m_adsConfig.ShouldLoadAds && (IsRewardedVideoAvailable || IsInterstitialAvailable);
        }

        private void ReloadInterstitial()
        {
            // One reload fires after InterstitialReloadTimeoutSec seconds, on the main thread.
            var interval = m_adsConfig.InterstitialReloadTimeoutSec;

            m_interReload = Observable.Timer(TimeSpan.FromSeconds(interval)).ObserveOnMainThread().Subscribe(OnInterstitialReloadTimer);
        }

        private void CoolDownInterstitial()
        {
            m_isInterstitialCooldown = true;

            // The cooldown length comes from InterstitialTimeout, in seconds.
            var cooldown = m_adsConfig.InterstitialTimeout;

            m_interCooldown = Observable.Timer(TimeSpan.FromSeconds(cooldown)).ObserveOnMainThread().Subscribe(OnInterstitialCooldownTimer);
        }

        private static void TryStop(IDisposable disposable)
        {
            disposable?.Dispose();
        }

        private void OnInterstitialReloadTimer(long _)
        {
            m_interReload = null;

            LoadInterstitial();
        }

        /// <summary>
        /// When the cooldown ends, the flag is cleared and the next interstitial is loaded.
        /// </summary>
        private void OnInterstitialCooldownTimer(long _)
        {
            m_interCooldown = null;

            m_isInterstitialCooldown = false;

            LoadInterstitial();
        }
        #endregion

        /// <summary>
        /// The subclass implements these SDK-specific operations; they are the only points where
        /// the base reaches the SDK.
        /// </summary>
        protected abstract void ShowBanner();
        public abstract void HideBanner();

        protected abstract void LoadInterstitial();

        protected abstract void LoadBanner();

        protected abstract bool IsRewardedVideoReady();

        protected abstract bool IsInterstitialReady();

        protected abstract void OnInitialize();
    }
}
