using System;
using AssetsContent.Scripts.Configs;
using AssetsContent.Scripts.Game;
using AssetsContent.Scripts.Game.Skins;
using AssetsContent.Scripts.Game.Skins.Data;
using Raldetra.Core.Analytics;

namespace AssetsContent.Scripts.UI.Panels.RewardSkin
{
    public class RewardSkinModel
    {
        public bool AllSkinsUnlocked => allSkinsUnlocked;

        private readonly SkinData skinData;
        private readonly SkinsConfig skinsConfig;
        private readonly SkinsProgressConfig skinsProgressConfig;
        
        private bool allSkinsUnlocked;
        private readonly IAnalytics analytics;

        public void UpdateData()
        {
            
        }

        public void TryUnlockAndEquipCurrentProgressSkin()
        {
            var skinProgressConfig = skinsProgressConfig.GetConfigByProgressId(skinData.CurrentSkinIdProgress);
            allSkinsUnlocked = false;
            var unlocked = skinProgressConfig.SkinType switch
            {
                ESkinType.Drill => TryUnlockAndEquipDrill(skinProgressConfig.Id),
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
            skinData.EquipDrill(id);
                
            return true;
        }

        public void ResetCurrentProgressIdAndGetNext()
        {
        }

        public void AddProgressPercent(float percent)
        {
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
            var config = skinProgressConfig.SkinType switch
            {
                ESkinType.Drill => GetDrillBy(skinProgressConfig.Id),
                _ => null,
            };
            
            return config;
        }

        private SkinConfig? GetDrillBy(string id)
        {
            var skins = skinsConfig.DrillIcons;
            var config = Array.Find(skins, x => String.Equals(x.Id, id, StringComparison.CurrentCultureIgnoreCase)); 
            return config;
        }

        private void SendGetItemEvent(ESkinType skinType, string id, float price)
        {
            AnalyticsParams analyticsParameters = new()
            {
                placement = "reward",
            };
            
            var item = skinType switch
            {
                ESkinType.Drill => AnalyticID.GetDrillKey,
                _ => throw new ArgumentOutOfRangeException(nameof(skinType), skinType, null)
            };
            
            analytics.ItemAcquired(item, id, "contest", price, analyticsParameters.CustomParams());
        }
    }
}
