/*
 * Runs the in-app store review when the rate-us module is shown and hides the module once that
 * ends. Showing it may first reset the interstitial ad timer. On Android a coroutine then requests
 * review info and, only if that succeeds, launches the review flow. On other platforms the module
 * is hidden at once. Each exit from the coroutine hides the module.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Raldetra.Core.Ads;
using Raldetra.Core.Analytics;
using Google.Play.Review;
using Modules.Core.Modules.Scripts.ReworkModules;
using Modules.Core.Modules.Scripts.ReworkModules.Ui;
using UnityEngine;
using Zenject;

namespace Raldetra.Core.Utils.RateUs.Scripts {
    public class RateUsModuleUi : ModuleUi<RateUsModule> {
        [Inject]
        private IAds m_ads;

        [Inject]
        private RateUsConfig m_rateUsConfig;

        [Inject]
        private ModulesController m_modulesController;

        [Inject]
        protected IAnalytics Analytics { get; }

        protected override void OnShow() {
            // Config-driven, so an interstitial timer that is already running is reset after the
            // rate-us prompt.
            if (m_rateUsConfig.ClearInterstitialTimeoutAfterRateUs) m_ads.ClearInterstitialTimer();
            if (Application.platform == RuntimePlatform.Android) StartCoroutine(RequestAndroidReview());
            else m_modulesController.HideModule(Module);
        }

        ///For android only
        private IEnumerator RequestAndroidReview() {
            var manager = new ReviewManager();
            var requestOperation = manager.RequestReviewInfo();

            // Suspends the coroutine until the asynchronous request completes, so the result and
            // error below are set.
            yield return requestOperation;

            var playReviewInfo = requestOperation.GetResult();

            Debug.Log($"Request Review Info: {playReviewInfo.ToString()}");

            // On a failed request there is no review info to launch with, so the module is hidden
            // and the coroutine stops.
            if (requestOperation.Error != ReviewErrorCode.NoError) {
                Debug.LogError($"Request Review Info failed: {requestOperation.Error}");
                m_modulesController.HideModule(Module);
                yield break;
            }

            var launchOperation = manager.LaunchReviewFlow(playReviewInfo);

            yield return launchOperation;

            if (launchOperation.Error != ReviewErrorCode.NoError) Debug.LogError($"Review flow failed: {launchOperation.Error}");
            else if (m_rateUsConfig.RateUsShowOnce) RateUsModule.IsRateUsAvailable = false;

            Debug.Log("Review has been taken succesfully!");
            m_modulesController.HideModule(Module);
        }
    }
}
