/*
 * Shows the end-of-level coin reward with a multiplier wheel whose arrow swings between two
 * angles. Each time a swing ends, the widget reads the multiplier for the arrow's angle, stores it
 * and updates the reward texts and buttons. ShowWidget restarts the swing, advances reward-skin
 * progress and attaches the click handlers after a delay. Either claim path pauses the wheel and
 * pays reward times multiplier through the coins panel and a signal. When the coins finish flying,
 * the widget ends its animation, may open the reward-skin panel and fires the upgrade-panel
 * signal.
 */
using System;
using System.Collections;
using Content.Scripts.Extensions;
using Content.Scripts.UI.Panels.UpgradePanel;
using DG.Tweening;
using Raldetra.Core.Ads;
using Raldetra.Core.Analytics;
using Raldetra.Core.Ui.Widgets;
using Raldetra.GameCore;
using Raldetra.GameCore.Gameplay;
using Raldetra.GameCore.Model;
using Modules.Core.Modules.Scripts.Model.User;
using Modules.Core.Modules.Scripts.ReworkModules;
using Modules.Core.Modules.Scripts.UI.Panels;
using Modules.LevelEvent.Scripts.Model.User.Signals;
using MoreMountains.NiceVibrations;
using TMPro;
using UnityEngine;
using Zenject;
using AssetsContent.Scripts.UI.Panels.RewardSkin;
using Content.Scripts.Game;

namespace AssetsContent.Scripts.UI.Widgets
{
	public class CustomMoneyProfitWidget : UiAnimatedWidget
	{
		[Inject]
		protected UIManager UiManager { get; }

		[Inject]
		protected IAds Ads { get; }

		[Inject]
		protected global::Modules.Core.Modules.Scripts.Model.User.User User { get; }

		[Inject]
		protected IAnalytics Analytics { get; }

		[Inject]
		protected SignalBus SignalBus { get; }

		[InjectOptional]
		protected StateManagerProxy StateManagerProxy { get; }

		[Inject]
		protected CustomGameConfig CustomGameConfig { get; }

		[Inject]
		protected ModulesController ModulesController { get; }

		private void Awake()
		{
			Debug.Log("CustomMoneyProfitWidget Awake");
			// The sequence is built once and left paused. ShowWidget restarts it, and HideWidget
			// or a claim pauses it again.
			this.multiplierSequence = DOTween.Sequence();
			this.multiplierSequence.Pause<Sequence>();
			// First step: rotate the arrow's z angle from where it is to MinAngle over
			// wheelRotationDuration seconds.
			this.multiplierSequence.Append(DOTween.To(() => this.multiplerArrow.localEulerAngles.z, delegate(float progress)
			{
				this.multiplerArrow.localEulerAngles = new Vector3(0f, 0f, progress);
			}, this.multiplierWheelData.MinAngle, this.wheelRotationDuration).OnComplete(delegate()
			{
				// The arrow now rests at a swing end, so the multiplier read here belongs to that
				// end's angle, not to an angle in between. For example, with a WinReward of 50 and
				// a multiplier of 3, the texts show "150" and "150 3X".
				int currentReward = this.GetCurrentReward();
				int multiplierBy = this.multiplierWheelData.GetMultiplierBy(this.multiplerArrow.localEulerAngles.z);
				this.currentMultiplier = multiplierBy;
				double doubleMoney = currentReward * multiplierBy;
				// With a multiplier of 1 the ad path would pay nothing extra, and OnAdClaimClick
				// returns early for it, so only the plain claim button is offered.
				if (multiplierBy != 1)
				{
					this.claimText.SetText(doubleMoney.ToString());
					this.adsButton.SetActive(true);
					this.claimButton.SetActive(true);
				}
				else
				{
					this.adsButton.SetActive(false);
					this.claimButton.SetActive(true);
					this.claimText.SetText(doubleMoney.ToString());
				}
				this.AnalyticsMoneyProfitWidgetShown();
				this.adRewardStroke.SetText(doubleMoney.ToString() + " " + multiplierBy.ToString() + "X");
			})).Append(DOTween.To(() => this.multiplerArrow.localEulerAngles.z, delegate(float value)
			{
				this.multiplerArrow.localEulerAngles = new Vector3(0f, 0f, value);
			}, this.multiplierWheelData.MaxAngle, this.wheelRotationDuration).OnComplete(delegate()
			{
				int currentReward = this.GetCurrentReward();
				int multiplierBy = this.multiplierWheelData.GetMultiplierBy(this.multiplerArrow.localEulerAngles.z);
				this.currentMultiplier = multiplierBy;
				double doubleMoney = currentReward * multiplierBy;
				if (multiplierBy != 1)
				{
					this.claimText.SetText(doubleMoney.ToString());
					this.adsButton.SetActive(true);
					this.claimButton.SetActive(true);
				}
				else
				{
					this.adsButton.SetActive(false);
					this.claimButton.SetActive(true);
					this.claimText.SetText(doubleMoney.ToString());
				}
				this.AnalyticsMoneyProfitWidgetShown();
				this.adRewardStroke.SetText(doubleMoney.ToString() + " " + multiplierBy.ToString() + "X");
			})).SetLoops(-1, LoopType.Yoyo);
		}

		private void OnDestroy()
		{
			// Killing the sequence stops its callbacks from running against this widget's
			// destroyed buttons and texts.
			this.claimButton.OnClick.RemoveAllListeners();
			this.adsButton.OnClick.RemoveAllListeners();
			if (this.multiplierSequence != null)
			{
				this.multiplierSequence.Kill(false);
			}
		}

		// The widget's animation ends once the claimed coins have landed.
		protected override bool FinishesOnShow => false;

		/// <summary>
		/// The base reward is the configured win reward, unscaled; callers apply currentMultiplier
		/// themselves.
		/// </summary>
		private int GetCurrentReward()
		{
			return this.CustomGameConfig.WinReward;
		}

		public override void ShowWidget(UIPanelData data = null, bool immediate = false)
		{
			base.ShowWidget(data, immediate);
			// Pulses the claim text to 1.2 scale and back over 0.6 seconds in total.
			this.claimText.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.3f).SetEase(Ease.InBack).OnComplete(delegate()
			{
				this.claimText.transform.DOScale(new Vector3(1f, 1f, 1f), 0.3f).SetEase(Ease.InSine);
			});
			// Each won level adds its step towards the reward skin.
			this.rewardSkinModel.AddProgressPercent(1f / this.rewardSkinModel.CollectPercentCeff);
			// Both buttons stay hidden until the first swing end shows them.
			this.adsButton.SetActive(false);
			this.claimButton.SetActive(false);
			if (this.multiplierSequence is Sequence x)
			{
				x.Restart<Sequence>();
				// Click handlers are attached only after buttonActivationDelay seconds.
				this.StartCoroutine(this.EnableButtonsDelayed());
				this.multiplierSequence.SetLoops(-1, LoopType.Yoyo);
			}
		}

		private IEnumerator EnableButtonsDelayed()
		{
			yield return new WaitForSeconds(this.buttonActivationDelay);
			// Removing first keeps repeated shows from stacking duplicate handlers.
			this.claimButton.OnClick.RemoveAllListeners();
			this.adsButton.OnClick.RemoveAllListeners();
			this.claimButton.OnClick.AddListener(this.OnClaimClick);
			this.adsButton.OnClick.AddListener(this.OnAdClaimClick);
		}

		public override void HideWidget(bool immediate = false)
		{
			if (this.multiplierSequence is Sequence x)
			{
				this.multiplierSequence.Pause<Sequence>();
				// SetLoops(0) drops the endless looping. A later restart sets it back.
				this.multiplierSequence.SetLoops(0);
			}
			// Reports a declined reward when the widget hides and no claim has set received.
			if (!this.received && this.Analytics != null)
			{
				this.AnalyticsCoinsProfit(false);
			}
			base.HideWidget(immediate);
		}

		private void OnClaimClick()
		{
			// Pays the base reward times the multiplier stored at the last swing end, for example
			// 50 × 2 = 100. With a multiplier of 1 only the base is paid.
			double num = this.GetCurrentReward();
			if (this.currentMultiplier != 1)
			{
				this.StopMultiplierWheelRotation();
				num *= this.currentMultiplier;
				this.AddMoneyFromTag(num, null);
			}
			else
			{
				this.AddMoneyFromTag(num, null);
			}
		}

		private void OnAdClaimClick()
		{
			// A multiplier of 1 offers nothing to watch an ad for.
			if (this.currentMultiplier == 1)
			{
				return;
			}
			double money = this.GetCurrentReward();
			// Pausing before the video keeps currentMultiplier fixed while the ad plays. The
			// payout happens only if the ads service invokes the third callback.
			this.StopMultiplierWheelRotation();
			this.Ads.TryShowRewardedVideo(null, null, delegate
			{
				double num = money * this.currentMultiplier;
				this.AddMoneyFromTag(num, null);
			}, null, this.placementPopupName);
		}

		private void AddMoneyFromTag(double money, Transform coinsTag = null)
		{
			// Negative amounts are ignored, and the buttons then stay as they are.
			if (money >= 0.0)
			{
				// Hiding both buttons before paying blocks a second claim from a further click.
				this.claimButton.SetActive(false);
				this.adsButton.SetActive(false);
				this.received = true;
				// Overwrites any inspector value, so the coins panel always gets (0, 1400, 0) as
				// its anchor.
				this.coinsPanelAnchorPosition = new Vector3(0f, 1400f, 0f);
				// The coins fly to the coins panel, which pays them to the user as they land.
				this.UiManager.ShowPanel(UIPanels.CoinsPanel, new CoinsPanel.CoinsPanelData { AnchorPosition = this.coinsPanelAnchorPosition }, null,
					() => this.SignalBus.Fire(new AwaitStarsSignal { Coins = money, Position = coinsTag != null ? coinsTag.position : this.claimButton.transform.position, Callback = this.OnCoinsAnimEnded }));
				MMVibrationManager.Haptic(HapticTypes.Success);
				this.AnalyticsCoinsProfit(true);
			}
		}

		/// <summary>
		/// Because FinishesOnShow is false, this call is what ends the widget's animation once the
		/// coins arrive.
		/// </summary>
		private void OnCoinsAnimEnded()
		{
			this.FinishAnimation();
			RewardSkinModel rewardSkinModel = this.rewardSkinModel;
			if (rewardSkinModel != null)
			{
				rewardSkinModel.ActivateRewardSkinPanel();
			}
			this.SignalBus.Fire<OpenUpgradePanelSignal>();
		}

		private void StartMultiplierWheelRotation()
		{
			if (this.multiplierSequence is Sequence x)
			{
				x.SetLoops(-1, LoopType.Yoyo);
				x.Restart<Sequence>();
			}
		}

		/// <summary>
		/// Runs at every swing end, so this event repeats while the wheel keeps moving.
		/// </summary>
		private void AnalyticsMoneyProfitWidgetShown() => this.Analytics.CustomEvent("money_profit_widget_shown");

		/// <summary>
		/// Sends whether the coins were taken and the multiplier held at that moment.
		/// </summary>
		private void AnalyticsCoinsProfit(bool received) => this.Analytics.CustomEvent("coins_profit", new System.Collections.Generic.Dictionary<string, object> { { "received", received }, { "multiplier", this.currentMultiplier } });

		private void StopMultiplierWheelRotation()
		{
			this.coinsPanelAnchorPosition = new Vector3(0f, 1400f, 0f);
			if (this.multiplierSequence is Sequence x)
			{
				this.multiplierSequence.Pause<Sequence>();
				this.multiplierSequence.SetLoops(0);
			}
		}

		[Header("Analytics event info")]
		[SerializeField]
		private string placementPopupName;

		[Header("Claim button")]
		[SerializeField]
		private ButtonWidget claimButton;

		[SerializeField]
		private ButtonWidget adsButton;

		[SerializeField]
		private TextMeshProUGUI claimText;

		[SerializeField]
		[Header("Coins panel")]
		private Vector3 coinsPanelAnchorPosition;

		[SerializeField]
		[Header("Multiplier wheel prefab")]
		private MultiplierWheelData multiplierWheelData;

		[SerializeField]
		private Transform multiplerArrow;

		[SerializeField]
		private TextMeshProUGUI adRewardStroke;

		[SerializeField]
		private float wheelRotationDuration;

		/// <summary>
		/// Not read by any method shown here.
		/// </summary>
		[SerializeField]
		private float wheelRotationStopInterval;

		[SerializeField]
		private float buttonActivationDelay;

		/// <summary>
		/// Stays 0 until the first swing end. Only the tween callbacks set it.
		/// </summary>
		private int currentMultiplier;

		private bool received;

		private Sequence multiplierSequence;

		[Inject]
		private RewardSkinModel rewardSkinModel;
	}
}
