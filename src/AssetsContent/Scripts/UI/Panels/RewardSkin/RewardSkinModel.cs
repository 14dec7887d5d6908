/*
 * Tracks progress toward the next skin reward and hands that skin out. The progress id and percent
 * live in the shared SkinData; the model copies the percent into SkinsProgress and fires
 * OnProgressUpdated after each gain. Lookups turn the progress id into a progress entry, and then
 * into a player skin from SkinsConfig. Once progress reaches 1 the reward panel can be opened.
 * After a reward, TryUnlockAndEquipCurrentProgressSkin must run before
 * ResetCurrentProgressIdAndGetNext, so that the next pick skips the skin just unlocked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AssetsContent.Scripts.Configs;
using AssetsContent.Scripts.Game.Skins;
using AssetsContent.Scripts.Game.Skins.Data;
using Raldetra.Core.Analytics;
using UniRx;
using Zenject;

namespace AssetsContent.Scripts.UI.Panels.RewardSkin
{
    public class RewardSkinModel
    {
        public bool AllSkinsUnlocked => allSkinsUnlocked;
        public ReactiveProperty<float> SkinsProgress { get; } = new ReactiveProperty<float>();
        public float ProgressValue => SkinsProgress.Value;
        /// <summary>
        /// Completion target for the current entry; it falls back to 1 when the id has no progress
        /// entry.
        /// </summary>
        public float CollectPercentCeff => skinsProgressConfig.GetConfigByProgressId(skinData.CurrentSkinIdProgress)?.ValueToComplete ?? 1;
        public IObservable<Unit> OnProgressUpdated => progressUpdated;
        /// <summary>
        /// Null when no progress id is set, when the entry is not a player skin, or when its Id is
        /// missing from the skin catalog.
        /// </summary>
        public SkinConfig? CurrentSkinReward => skinData.CurrentSkinIdProgress == null ? null : GetCurrentSkinConfig();

        private readonly SkinData skinData;
        private readonly SkinsConfig skinsConfig;
        private readonly SkinsProgressConfig skinsProgressConfig;
        
        /// <summary>
        /// Set true when no locked entry remains, or when an unlock attempt finds nothing to
        /// unlock.
        /// </summary>
        private bool allSkinsUnlocked;
        private readonly IAnalytics analytics;
        private readonly UIManager uiManager;
        private readonly Subject<Unit> progressUpdated = new Subject<Unit>();

        [Inject]
        public RewardSkinModel(SkinData skinData, SkinsConfig skinsConfig, SkinsProgressConfig skinsProgressConfig, IAnalytics analytics, [InjectOptional] UIManager uiManager)
        {
            this.skinData = skinData;
            this.skinsConfig = skinsConfig;
            this.skinsProgressConfig = skinsProgressConfig;
            this.analytics = analytics;
            this.uiManager = uiManager;
            // A stored id with no progress entry (null or no longer configured) is replaced by the
            // first still-locked entry before the first UpdateData.
            if (skinsProgressConfig.GetConfigByProgressId(skinData.CurrentSkinIdProgress) == null)
                ResetCurrentProgressIdAndGetNext();
            UpdateData();
        }

        public void UpdateData()
        {
            // With no progress id the bar reads 0, whatever percent is stored.
            SkinsProgress.Value = skinData.CurrentSkinIdProgress == null ? 0 : skinData.CurrentSkinPercentProgress;
        }

        // Opens the reward skin's panel once its progress is full (unless it shows already).
        public void ActivateRewardSkinPanel()
        {
            if (CurrentSkinReward != null && ProgressValue >= 1 && !uiManager.IsShowed(UIPanels.RewardSkinPanel))
                uiManager.ShowPanel(UIPanels.RewardSkinPanel);
        }

        public void TryUnlockAndEquipCurrentProgressSkin()
        {
            var skinProgressConfig = skinsProgressConfig.GetConfigByProgressId(skinData.CurrentSkinIdProgress);
            allSkinsUnlocked = false;
            // Only PlayerSkin entries can be unlocked; a missing entry or any other type yields
            // false.
            var unlocked = skinProgressConfig?.SkinType switch
            {
                ESkinType.PlayerSkin => TryUnlockAndEquipDrill(skinProgressConfig.Id),
                _ => false
            };
            if (!unlocked)
                allSkinsUnlocked = true;
        }

        private bool TryUnlockAndEquipDrill(string id)
        {
            var config = GetDrillBy(id);
            if (config is null)
                return false;
            // Marks the skin unlocked in SkinData, then updates its skin state with the same
            // config.
            skinData.UpdateUnlockedSkins(config.Value);
            skinData.UpdateSkinsState(config.Value);
                
            return true;
        }

        public void ResetCurrentProgressIdAndGetNext()
        {
            // Takes the first entry, in config order, whose Id is not yet unlocked.
            var next = skinsProgressConfig.Progress.FirstOrDefault(p => !skinData.IsSkinUnlocked(p.Id));
            skinData.CurrentSkinIdProgress = next.Id;
            // The category is always set to PlayerSkin, the only type the unlock path handles.
            skinData.Data.CurrentProgressionSkinCategory = ESkinType.PlayerSkin;
            // A null Id on the chosen entry counts as every skin being unlocked.
            allSkinsUnlocked = next.Id == null;
            UpdateData();
        }

        public void AddProgressPercent(float percent)
        {
            // Gains are ignored while no skin is in progress, so no notification fires either.
            if (skinData.CurrentSkinIdProgress == null)
                return;
            // Clamped at 1: for example 0.8 + 0.3 stores 1, not 1.1. A negative percent is not
            // clamped from below.
            skinData.CurrentSkinPercentProgress = Math.Min(1f, skinData.CurrentSkinPercentProgress + percent);
            UpdateData();
            // Fires after SkinsProgress is refreshed, so subscribers read the new value.
            progressUpdated.OnNext(Unit.Default);
        }
        
        public SkinRewardProgressData GetCurrentSkinProgressData()
        {
            var configProgress = skinsProgressConfig.GetConfigByProgressId(skinData.CurrentSkinIdProgress);
            if (configProgress is null)
                return new (0, 1f);

            return new (skinData.CurrentSkinPercentProgress, configProgress.ValueToComplete);
        }
        
        public SkinConfig? GetCurrentSkinConfig()
        {
            var skinProgressConfig = skinsProgressConfig.GetConfigByProgressId(skinData.CurrentSkinIdProgress);
            var config = skinProgressConfig?.SkinType switch
            {
                ESkinType.PlayerSkin => GetDrillBy(skinProgressConfig.Id),
                _ => null,
            };
            
            return config;
        }

        private SkinConfig? GetDrillBy(string id)
        {
            var skins = skinsConfig.GetSkins(ESkinType.PlayerSkin);
            // The Id match ignores case under the current culture; the first match wins, and no
            // match gives null.
            var index = Array.FindIndex(skins, x => String.Equals(x.Id, id, StringComparison.CurrentCultureIgnoreCase)); 
            return index < 0 ? null : skins[index];
        }

        private void SendGetItemEvent(ESkinType skinType, string id, float price)
        {
            // Only PlayerSkin maps to an event name; any other type throws.
            var item = skinType switch
            {
                ESkinType.PlayerSkin => LocalAnalyticEvents.DRILLS,
                _ => throw new ArgumentOutOfRangeException(nameof(skinType), skinType, null)
            };
            
            // Each event carries the item id, the price and a fixed placement value of "reward".
            analytics.CustomEvent(item, new Dictionary<string, object> { { LocalAnalyticEvents.P_ITEM_ID, id }, { LocalAnalyticEvents.P_PRICE, price }, { "placement", "reward" } });
        }
    }
}
