namespace Raldetra.GameCore.Main
{
	using System;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using Core.Ads;
	using Core.Analytics;
	using Core.Query;
	using Core.Reusable.Interfaces.Queries;
	using Core.Analytics.Queries;
	using Core.Send.Queries;
	using Gameplay.Game;
	using Gameplay.Interfaces;
	using Gameplay.Interfaces.Configs;
	using Gameplay.Loader;
	using GameCore.Gameplay.Interfaces;
	using Model;
	using Model.RemoteConfig.Parameters.Temp;
	using Modules.Core.Modules.Reusable.Command;
	using Modules.Core.Modules.Scripts;
	using Modules.Core.Modules.Scripts.Api.Common;
	using Modules.Core.Modules.Scripts.Api.State;
	using Modules.Core.Modules.Scripts.Domain.Definitions;
	using Modules.Core.Modules.Scripts.Domain.Loading;
	using Modules.Core.Modules.Scripts.Domain.Reward;
	using Modules.Core.Modules.Scripts.Domain.Reward.Events;
	using Modules.Core.Modules.Scripts.ModuleParameters.Common;
	using Modules.Core.Modules.Scripts.ModuleParameters.Common.Widgets;
	using Modules.Core.Modules.Scripts.ReworkModules;
	using Modules.Core.Modules.Scripts.ReworkModules.Modules;
	using Stats;
	using Queries;
	using SRDebugger;
	using UniRx;
	using UnityEngine;
	using Zenject;
	using JetBrains.Annotations;
	using Modules.Core.Modules.Scripts.Model.User;
	using Object = UnityEngine.Object;

	public class DebugGame : INotifyPropertyChanged
	{
		[Inject]
		protected ModulesController ModulesController { get; }

		[Inject]
		private ILevelResult LevelResult { get; }
		
		/// <summary>
		/// Реклама
		/// </summary>
		[Inject]
		private IAds Ads { get; }
		
		/// <summary>
		/// Аналитика
		/// </summary>
		[Inject]
		private IAnalytics Analytics { get; }
		
		/// <summary>
		/// Конфиг игры
		/// </summary>
		[Inject]
		private GameCoreConfig GameCoreConfig { get; }
		
		/// <summary>
		/// Сохраняет данные об уровнях пользователя
		/// </summary>
		[Inject]
		private Modules.Core.Modules.Scripts.Model.User.User User { get; }
		
		/// <summary>
		/// Загрузчик уровней
		/// </summary>
		[Inject]
		private LevelLoader LevelLoader { get; }

		private int m_lastLevelNumberValue;
		
		[Inject]
		private void Init()
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(""));
			
			Observable
				.EveryUpdate()
				.Subscribe(Updater);
		}
		
		private void Updater(long val)
		{
			DebugTestStatus.HandleUpdate(val);
		}

		[Category("Ads")]
		public bool IsSkipRewardedVideo
		{
			get => DebugTestStatus.IsSkipRewardedVideo.Value;
			set => DebugTestStatus.IsSkipRewardedVideo.Value = value;
		}

		[Category("Ads")]
		public bool IsSkipInterstitial
		{
			get => DebugTestStatus.IsSkipInterstitial.Value;
			set => DebugTestStatus.IsSkipInterstitial.Value = value;
		}

		[Category("Ads")]
		public void ShowRewardedVideo()
		{
			Ads.ShowRewarded(null);
		}

		[Category("Ads")]
		public void DisplayBanner()
		{
			Ads.LoadAndDisplayBanner();
		}
		
		[Category("Ads")]
		public void HideBanner()
		{
			Ads.HideBanner();
		}
		
		[Category("Ads")]
		public void ShowInterstitial()
		{
			Ads.Interstitial.AttemptShow(InterstitialContext.Intergame);
		}

		[Category("Ads")]
		public void ClearInterstitialTimer()
		{
			Ads.Interstitial.SetShowed();
		}

		[Category("Tests")]
		public void TestEvent()
		{
			Analytics.Send(new TestAnalyticsEvent());
		}

		[Category("Level")]
		public double CoinsCount
		{
			get => GameCoreConfig.EndLevelReward?.Main.Amount ?? 0;
			set
			{
				if (GameCoreConfig.EndLevelReward != null)
				{
					GameCoreConfig.EndLevelReward.Main.Amount = value;
				}
			}
		}
		
		[Category("Level")]
		public int LevelNumber
		{
			get => User.Levels.FromDisplayNumber(m_lastLevelNumberValue).Progress.Condition.LocalNumber;
			set => m_lastLevelNumberValue = value;
		}
		
		[Category("Level")]
		public string LevelId => $"{LevelNumber}";

		[Category("Level")]
		public void CompleteLevel()
		{
			LevelResult.Success(LevelId);
		}
		
		[Category("Level")]
		public void FailLevel()
		{
			LevelResult.Fail(LevelId);
		}
		
		[Category("Level")]
		public void RestartLevel()
		{
			ReloadLevel();
		}
		
		[Category("Level")]
		public void ReloadLevel()
		{
			LevelLoader.LoadLevel(m_lastLevelNumberValue);
		}

		[Category("Modules")]
		public void FortuneWheelModule()
		{
		}
		
		[Category("Modules")]
		public void BonusProgressGiftModule()
		{
		}
		
		[Category("Modules")]
		public void GiftsModule()
		{
		}
		
		[Category("Tests")]
		public void UserSave() => User.Save();

		[field: NonSerialized] public event PropertyChangedEventHandler PropertyChanged;

		[NotifyPropertyChangedInvocator]
		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
