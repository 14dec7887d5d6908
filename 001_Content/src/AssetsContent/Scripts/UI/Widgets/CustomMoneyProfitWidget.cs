using System;
using System.Threading.Tasks;
using Content.Scripts.Extensions;
using Content.Scripts.Game.Data;
using Content.Scripts.UI.Panels.UpgradePanel;
using Raldetra.Core.Utils.Extensions;
using DG.Tweening;
using Raldetra.Core.Ads;
using Raldetra.Core.Analytics;
using Raldetra.Core.Ui.Widgets;
using Raldetra.GameCore;
using Raldetra.GameCore.Gameplay;
using Raldetra.GameCore.Gameplay.Loader;
using Raldetra.GameCore.Model;
using Modules.Core.Modules.Scripts.Model.User;
using Modules.Core.Modules.Scripts.ReworkModules;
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

		[Inject]
		protected StateManagerProxy StateManagerProxy { get; }

		[Inject]
		protected CustomGameConfig CustomGameConfig { get; }

		[Inject]
		protected ModulesController ModulesController { get; }

		private void Awake()
		{
			Debug.Log("CustomMoneyProfitWidget Awake");
			this.multiplierSequence = DOTween.Sequence();
			this.multiplierSequence.Pause<Sequence>();
			this.multiplierSequence.Append(DOTween.To(() => this.multiplerArrow.localEulerAngles.z, delegate(float progress)
			{
				this.multiplerArrow.localEulerAngles = new Vector3(0f, 0f, progress);
			}, this.multiplierWheelData.MinAngle, (float)this.wheelRotationDuration).OnComplete(delegate()
			{
				int currentReward = this.GetCurrentReward();
				int multiplierBy = this.multiplierWheelData.GetMultiplierBy(this.multiplerArrow.localEulerAngles.z);
				this.currentMultiplier = multiplierBy;
				double doubleMoney = Currency.Money.GetDoubleMoney((ulong)((long)(currentReward * multiplierBy)));
				if (multiplierBy != 1)
				{
					this.claimText.SetText(StringTools.GetColoredStringWithOneLineGradient(doubleMoney.AsMoney()));
					this.adsButton.SetActive(true);
					this.claimButton.SetActive(true);
				}
				else
				{
					this.adsButton.SetActive(false);
					this.claimButton.SetActive(true);
					this.claimText.SetText(StringTools.GetColoredStringWithOneLineGradient(doubleMoney.AsMoney()));
				}
				this.AnalyticsMoneyProfitWidgetShown();
				this.adRewardStroke.SetText(StringTools.GetColoredStringWithOneLineGradient(doubleMoney.AsMoney() + " " + multiplierBy.ToString() + "X"));
			})).Append(DOTween.To(() => this.multiplerArrow.localEulerAngles.z, delegate(float value)
			{
				this.multiplerArrow.localEulerAngles = new Vector3(0f, 0f, value);
			}, this.multiplierWheelData.MaxAngle, (float)this.wheelRotationDuration).OnComplete(delegate()
			{
				int currentReward = this.GetCurrentReward();
				int multiplierBy = this.multiplierWheelData.GetMultiplierBy(this.multiplerArrow.localEulerAngles.z);
				this.currentMultiplier = multiplierBy;
				double doubleMoney = Currency.Money.GetDoubleMoney((ulong)((long)(currentReward * multiplierBy)));
				if (multiplierBy != 1)
				{
					this.claimText.SetText(StringTools.GetColoredStringWithOneLineGradient(doubleMoney.AsMoney()));
					this.adsButton.SetActive(true);
					this.claimButton.SetActive(true);
				}
				else
				{
					this.adsButton.SetActive(false);
					this.claimButton.SetActive(true);
					this.claimText.SetText(StringTools.GetColoredStringWithOneLineGradient(doubleMoney.AsMoney()));
				}
				this.AnalyticsMoneyProfitWidgetShown();
				this.adRewardStroke.SetText(StringTools.GetColoredStringWithOneLineGradient(doubleMoney.AsMoney() + " " + multiplierBy.ToString() + "X"));
			})).SetLoops(-1, LoopType.Yoyo);
		}

		private void OnDestroy()
		{
			this.claimButton.Click.RemoveAllListeners();
			this.adsButton.Click.RemoveAllListeners();
			if (this.multiplierSequence != null)
			{
				this.multiplierSequence.Kill(false);
			}
		}

		private int GetCurrentReward()
		{
			if (this.LevelController.NotNull() && this.LevelController.GameLevelContext.CurrentLevel.LevelGO.NotNull())
			{
				return this.m_currentLevel.CountMoney.AsInt();
			}
			return 0;
		}

		public override void ShowWidget(UIPanelData data = null, bool immediate = false)
		{
			if (this.m_currentLevel == null)
			{
				this.LevelController.NotNull(delegate(LevelController x)
				{
					this.m_currentLevel = (CustomLevelInfo)x.CurrentLevel;
				});
			}
			this.claimText.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.3f).SetEase(Ease.InBack).OnComplete(delegate()
			{
				this.claimText.transform.DOScale(new Vector3(1f, 1f, 1f), 0.3f).SetEase(Ease.InSine);
			});
			this.adsButton.SetActive(false);
			this.claimButton.SetActive(false);
			UnityExtensions.NotNull<Sequence>(this.multiplierSequence, delegate(Sequence x)
			{
				x.Restart<Sequence>();
				this.EnableButtonsDelayed();
				this.multiplierSequence.SetLoops(-1, LoopType.Yoyo);
			});
			this.ActivateWidget<UiAnimatedWidget>(data, immediate);
		}

		private async void EnableButtonsDelayed()
		{
			await Task.Delay(TimeSpan.FromSeconds((double)this.buttonActivationDelay));
		}

		public override void HideWidget(bool immediate = false)
		{
			UnityExtensions.NotNull<Sequence>(this.multiplierSequence, delegate(Sequence x)
			{
				this.multiplierSequence.Pause<Sequence>();
				this.multiplierSequence.SetLoops(0);
			});
			if (!this.received && this.Analytics != null)
			{
				this.AnalyticsCoinsProfit(false);
			}
			base.HideWidget(immediate);
		}

		private void OnClaimClick()
		{
			this.m_levelLoader = this.StateManagerProxy.GetCurrentState<GameLoopLevelLoader>();
			double num = this.m_currentLevel.CountMoney.AsInt();
			if (this.m_levelLoader != null)
			{
				CurrentMoneyInLevel currencyFormInj = StaticGlobal.CurrencyFormInj<CurrentMoneyInLevel>();
				num = ((currencyFormInj != null) ? currencyFormInj.DoubleMoney : this.m_currentLevel.CountMoney.AsInt());
			}
			if (this.currentMultiplier != 1)
			{
				this.StopMultiplierWheelRotation();
				num *= (double)this.currentMultiplier;
				this.AddMoneyFromTag(num, null);
			}
			else
			{
				this.AddMoneyFromTag(num, null);
			}
			AssetsContent.Scripts.Game.Data.TempStorage storageInstance = StaticGlobal.GetStorageInstance<AssetsContent.Scripts.Game.Data.TempStorage>();
			double? num2 = ((storageInstance != null) ? new double?(storageInstance.LastReward) : null);
			double num3 = num;
			if ((num2.GetValueOrDefault() < num3) & (num2 != null))
			{
				AssetsContent.Scripts.Game.Data.TempStorage storageInstance2 = StaticGlobal.GetStorageInstance<AssetsContent.Scripts.Game.Data.TempStorage>();
				if (storageInstance2 == null)
				{
					return;
				}
				storageInstance2.Save(num);
				double doubleMoney = Currency.Money.GetDoubleMoney((ulong)((long)this.GetCurrentReward()));
				this.adRewardStroke.SetText(StringTools.GetColoredStringWithOneLineGradient(doubleMoney.AsMoney()));
			}
		}

		private void OnAdClaimClick()
		{
			if (this.currentMultiplier == 1)
			{
				return;
			}
			this.m_levelLoader = this.StateManagerProxy.GetCurrentState<GameLoopLevelLoader>();
			double money = (double)this.m_currentLevel.CountMoney.AsInt();
			if (this.m_levelLoader != null)
			{
				CurrentMoneyInLevel currencyFormInj = StaticGlobal.CurrencyFormInj<CurrentMoneyInLevel>();
				money = ((currencyFormInj != null) ? currencyFormInj.DoubleMoney : ((double)this.m_currentLevel.CountMoney.AsInt()));
			}
			this.StopMultiplierWheelRotation();
			this.Ads.ShowRewardedAd(RewardedAdNames.OfflineProfit, delegate
			{
				double num = money * (double)this.currentMultiplier;
				this.AddMoneyFromTag(num, null);
				AssetsContent.Scripts.Game.Data.TempStorage storageInstance = StaticGlobal.GetStorageInstance<AssetsContent.Scripts.Game.Data.TempStorage>();
				double? num2 = (storageInstance != null) ? new double?(storageInstance.LastReward) : null;
				if ((num2.GetValueOrDefault() < num) & (num2 != null))
				{
					AssetsContent.Scripts.Game.Data.TempStorage storageInstance2 = StaticGlobal.GetStorageInstance<AssetsContent.Scripts.Game.Data.TempStorage>();
					if (storageInstance2 == null)
					{
						return;
					}
					storageInstance2.Save(num);
				}
			}, this.placementPopupName);
		}

		private void AddMoneyFromTag(double money, Transform coinsTag = null)
		{
			if (money >= 0.0)
			{
				this.claimButton.SetActive(false);
				this.adsButton.SetActive(false);
				this.received = true;
				this.coinsPanelAnchorPosition = new Vector3(0f, 1400f, 0f);
				Effects effects = this.ModulesController.Add(new Money(Currency.Money.GetMoneyFromDouble(money)), true, false);
				Haptic.Play(Effects.ConvertNHapticStyleFormMoreMountains(effects.HapticStyle), true);
				this.AnalyticsCoinsProfit(true);
				AssetsContent.Scripts.Game.Data.Save.Instance.isReceivedLastOfflineReward = true;
				AssetsContent.Scripts.Game.Data.Save.Instance.SaveAsync(false);
			}
		}

		private void OnCoinsAnimEnded()
		{
			UiAnimatedWidget.AnimationParameters animation = default(UiAnimatedWidget.AnimationParameters);
			if (this.OfflineProfitWidget)
			{
				this.ActivateWidget(new WrappedUIPanelData
				{
					Widget = this.OfflineProfitWidget
				}, animation, false);
			}
			else
			{
				this.OnDeactivationEnded();
			}
			RewardSkinModel rewardSkinModel = this.rewardSkinModel;
			if (rewardSkinModel != null)
			{
				rewardSkinModel.ActivateRewardSkinPanel();
			}
			this.SignalBus.Fire<OpenUpgradePanelSignal>();
		}

		private void StartMultiplierWheelRotation()
		{
			this.m_levelLoader = this.StateManagerProxy.GetCurrentState<GameLoopLevelLoader>();
			if (this.m_levelLoader != null)
			{
				ulong countMoney = Currency.Money.GetMoneyFromDouble(StaticGlobal.CurrencyFormInj<CurrentMoneyInLevel>().DoubleMoney).CountMoney;
				this.m_currentLevel.CountMoney = Currency.Money.GetMoneyFromDouble((double)countMoney);
				UnityExtensions.NotNull<TextMeshProUGUI>(this.winRewardCountText, delegate(TextMeshProUGUI x)
				{
					x.text = this.UiManager.GetModelByName("LevelCompletedScreen").GetModelData<LevelCompletedScreenModel>().WinRewardModel.WinRewardMoney.AsMoney();
				});
				AssetsContent.Scripts.Game.Data.TempStorage storageInstance = StaticGlobal.GetStorageInstance<AssetsContent.Scripts.Game.Data.TempStorage>();
				Money lastRewardMoney = ((storageInstance != null) ? storageInstance.LastRewardMoney : null) ?? new Money(0UL);
				if (lastRewardMoney.CountMoney != 0UL)
				{
					this.m_currentLevel.CountMoney = lastRewardMoney;
					UnityExtensions.NotNull<TextMeshProUGUI>(this.winRewardCountText, delegate(TextMeshProUGUI x)
					{
						x.text = lastRewardMoney.AsMoney();
					});
				}
			}
			UnityExtensions.NotNull<Sequence>(this.multiplierSequence, delegate(Sequence x)
			{
				x.SetLoops(-1, LoopType.Yoyo);
				x.Restart<Sequence>();
			});
		}

		private void StopMultiplierWheelRotation()
		{
			this.coinsPanelAnchorPosition = new Vector3(0f, 1400f, 0f);
			UnityExtensions.NotNull<Sequence>(this.multiplierSequence, delegate(Sequence x)
			{
				this.multiplierSequence.Pause<Sequence>();
				this.multiplierSequence.SetLoops(0);
			});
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

		[SerializeField]
		private float wheelRotationStopInterval;

		[SerializeField]
		private float buttonActivationDelay;

		private int currentMultiplier;

		private bool received;

		private Sequence multiplierSequence;

		private LevelLoader m_levelLoader;

		private CustomLevelInfo m_currentLevel;

		[Inject]
		private RewardSkinModel rewardSkinModel;

		[Inject]
		private LevelController LevelController;
	}
}
