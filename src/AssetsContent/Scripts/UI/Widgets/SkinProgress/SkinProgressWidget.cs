/*
 * Animates a skin reward progress bar and opens the reward skin panel once progress reaches 1.
 * ShowWidget subscribes to the model's progress updates. After fillDelay it fills the bar from one
 * step below the current progress up to it, or shows an empty bar when there is no current reward.
 * If progress is already full on show, opening the panel is deferred to HideWidget or application
 * quit, and showedRewardPanel suppresses that deferred opening once the panel has been shown.
 * m_tween holds the running fill, so each new fill or instant set kills it first.
 */
using System;
using AssetsContent.Scripts.UI.Panels.RewardSkin;
using DG.Tweening;
using Raldetra.Core.Ui.Widgets;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace AssetsContent.Scripts.UI.Widgets.SkinProgress
{
    public class SkinProgressWidget : UiAnimatedWidget
    {
        [SerializeField] private TextMeshProUGUI progressText;
        [SerializeField] private Image progressFillMask;
        [SerializeField] private GameObject hasSkinsRoot;
        [SerializeField] private float fillDelay;
        [SerializeField] private float fillDuration;
        [Inject] protected UIManager UiManager { get; }
        [Inject] private RewardSkinModel rewardSkinModel;
        private RewardSkinModel model => rewardSkinModel;
        private bool accumulated;
        private bool showedRewardPanel;

        public override void ShowWidget(UIPanelData widgetData = null, bool immediate = false)
        {
            // The immediate argument is ignored; the base is always asked to show without
            // animation.
            base.ShowWidget(widgetData, true);
            
            // Disposing the earlier subscription keeps repeated shows from stacking handlers.
            m_subscription?.Dispose();
            m_subscription = model.OnProgressUpdated.Subscribe(_ => OnProgressUpdated());

            if (model.ProgressValue >= 1)
            {
                accumulated = true;
                return;
            }


            // Starts 1 / CollectPercentCeff below the current progress, so the bar animates the
            // latest step.
            var startProgress = model.ProgressValue - 1 / model.CollectPercentCeff;
            var targetValue = model.ProgressValue;
            var duration = fillDuration;
            var delay = fillDelay;

            var rewardData = rewardSkinModel.CurrentSkinReward;
            if (rewardData == null)
            {
                // With no reward, the stored progress is reset to 0 and the bar is set at once
                // with no delay.
                model.SkinsProgress.Value = 0;
                targetValue = 0;
                startProgress = model.ProgressValue;
                delay = 0;
                duration = 0;
            }

            DOTween.Sequence()
                .AppendInterval(delay)
                .AppendCallback(() =>
                {
                    if (rewardData == null)
                    {
                        UpdateInfoProgress(startProgress);
                    }
                    else if (model.ProgressValue >= 1)
                    {
                        // Progress may reach 1 during the delay; the bar then fills completely
                        // before the reward panel opens.
                        showedRewardPanel = true;
                        UpdateInfoProgressAnimated(startProgress, 1f, duration, () => UiManager.ShowPanel(UIPanels.RewardSkinPanel));
                    }
                    else
                    {
                        UpdateInfoProgressAnimated(startProgress, targetValue, duration, null);
                    }
                });
        }

        public override void HideWidget(bool immediate = false)
        {
            if (accumulated && !showedRewardPanel)
            {
                OnProgressUpdated();
            }

            // Hiding is likewise always immediate.
            base.HideWidget(true);
        }

        private void UpdateInfoProgressAnimated(float startValue, float endValue, float duration, Action onComplete)
        {
            m_tween?.Kill();
            // The text shows whole steps over the total: a value of 0.5 with CollectPercentCeff 4
            // gives "2/4".
            progressText.text = $"{(int)(startValue * model.CollectPercentCeff)}/{model.CollectPercentCeff}";

            DOTween.Sequence()
                .AppendInterval(fillDelay)
                .AppendCallback(() =>
                {
                    // The interval and SetDelay both wait fillDelay, so the fill starts two
                    // fillDelay periods after this call.
                    m_tween = DOTween.To(() => startValue,
                            value =>
                            {
                                progressFillMask.fillAmount = value;
                                progressText.text = $"{(int)(value * model.CollectPercentCeff)}/{model.CollectPercentCeff}";
                            },
                            endValue, duration)
                        .SetDelay(fillDelay)
                        .OnComplete(() =>
                        {
                            // Snaps to the exact end value so the text and the fill match.
                            progressFillMask.fillAmount = endValue;
                            progressText.text = $"{(int)(endValue * model.CollectPercentCeff)}/{model.CollectPercentCeff}";
                            onComplete?.Invoke();
                        });
                });
        }

        private void UpdateInfoProgress(float progressValue)
        { 
            m_tween?.Kill();
            progressFillMask.fillAmount = progressValue;
            progressText.text = $"{(int)(progressValue * model.CollectPercentCeff)}/{model.CollectPercentCeff}";
        }

        private async void OnProgressUpdated()
        {
            var startProgress = model.ProgressValue - 1 / model.CollectPercentCeff;
            var targetValue = model.ProgressValue;
            var duration = fillDuration;

            // Full progress opens the reward panel without animating the bar.
            if (model.ProgressValue >= 1)
            {
                UiManager.ShowPanel(UIPanels.RewardSkinPanel);
                showedRewardPanel = true;
                return;
            }

            UpdateInfoProgressAnimated(startProgress, targetValue, duration, null);
        }

        private IDisposable m_subscription;
        private Tween m_tween;

        private void OnPanelShow(string panel)
        {
            accumulated = false;
        }

        private void OnApplicationQuit()
        {
            // Same deferred opening as in HideWidget, for quitting while full progress is still
            // pending.
            if (accumulated && !showedRewardPanel)
            {
                OnProgressUpdated();
            }
        }
    }
}
