/*
 * Supplies the debug panel options that GameCoreModule registers with SRDebugger, grouped by
 * Category into Ads, Tests, Level and Modules. Most properties and actions forward straight to
 * injected services: ads, analytics, the user's data, the level result handler, the level loader
 * and the modules controller. The only state of its own is the level number picked in the panel,
 * which ReloadLevel and RestartLevel read to choose the level to load.
 */
namespace Raldetra.GameCore.Main
{
	using System;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using Core.Ads;
	using Core.Analytics;
	using Gameplay.Interfaces;
	using Gameplay.Loader;
	using GameCore.Gameplay.Interfaces;
	using Model;
	using global::Modules.Core.Modules.Scripts;
	using global::Modules.Core.Modules.Scripts.ReworkModules;
	using global::Modules.Core.Modules.Scripts.ReworkModules.Modules;
	using SRDebugger;
	using UniRx;
	using UnityEngine;
	using Zenject;
	using JetBrains.Annotations;
	using global::Modules.Core.Modules.Scripts.Model.User;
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
		private global::Modules.Core.Modules.Scripts.Model.User.User User { get; }
		
		/// <summary>
		/// Загрузчик уровней
		/// </summary>
		[Inject]
		private LevelLoader LevelLoader { get; }

		/// <summary>
		/// Level number chosen in the panel, starting at 0. It is kept apart from the user's saved
		/// progress and is read only by ReloadLevel.
		/// </summary>
		private int m_lastLevelNumberValue;
		
		/// <summary>
		/// Zenject calls this after filling the injected properties. An empty property name in
		/// PropertyChangedEventArgs tells listeners that every property may have changed.
		/// </summary>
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
		}

		[Category("Ads")]
		public bool IsSkipRewardedVideo
		{
			get => Ads.IsSkipRewardedVideo;
			set => Ads.IsSkipRewardedVideo = value;
		}

		[Category("Ads")]
		public bool IsSkipInterstitial
		{
			get => Ads.IsSkipInterstitial;
			set => Ads.IsSkipInterstitial = value;
		}

		[Category("Ads")]
		public void ShowRewardedVideo()
		{
			// All five arguments are null, so nothing here reacts to how the video ends.
			Ads.TryShowRewardedVideo(null, null, null, null, null);
		}

		[Category("Ads")]
		public void DisplayBanner()
		{
			Ads.DisplayBanner();
		}
		
		[Category("Ads")]
		public void HideBanner()
		{
			Ads.HideBanner();
		}
		
		[Category("Ads")]
		public void ShowInterstitial()
		{
			Ads.ShowInterstitial();
		}

		[Category("Ads")]
		public void ClearInterstitialTimer()
		{
			Ads.ClearInterstitialTimer();
		}

		[Category("Tests")]
		public void TestEvent()
		{
			Analytics.CustomEvent(nameof(TestEvent));
		}

		[Category("Level")]
		public double CoinsCount
		{
			get => User.CoinsCount;
			set => User.CoinsCount = value;
		}
		
		[Category("Level")]
		public int LevelNumber
		{
			get => m_lastLevelNumberValue;
			set => m_lastLevelNumberValue = value;
		}
		
		/// <summary>
		/// Text form of the panel's level number, for example 3 gives "3". It is not the config
		/// LevelId that ReloadLevel loads.
		/// </summary>
		[Category("Level")]
		public string LevelId => $"{LevelNumber}";

		[Category("Level")]
		public void CompleteLevel()
		{
			LevelResult.OnLevelComplete();
		}
		
		[Category("Level")]
		public void FailLevel()
		{
			LevelResult.OnLevelFail();
		}
		
		[Category("Level")]
		public void RestartLevel()
		{
			ReloadLevel();
		}
		
		[Category("Level")]
		public void ReloadLevel()
		{
			// Looks up the level config by the panel's number and hands that config's LevelId to
			// the loader. For example, LevelNumber 2 loads whatever id GetLevelConfig(2) holds.
			LevelLoader.Show(GameCoreConfig.LevelsConfig.GetLevelConfig(m_lastLevelNumberValue).LevelId, null, true);
		}

		[Category("Modules")]
		public void FortuneWheelModule()
		{
			// The module name comes from nameof, so renaming one of these methods changes which
			// module is requested.
			ModulesController.ShowModule(nameof(FortuneWheelModule));
		}
		
		[Category("Modules")]
		public void BonusProgressGiftModule()
		{
			ModulesController.ShowModule(nameof(BonusProgressGiftModule));
		}
		
		[Category("Modules")]
		public void GiftsModule()
		{
			ModulesController.ShowModule(nameof(GiftsModule));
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
