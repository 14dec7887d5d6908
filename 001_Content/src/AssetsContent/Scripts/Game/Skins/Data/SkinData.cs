/*
 * The saved skin state (SkinDataModel), kept like User: the equipped skin, the unlocked skins (progress
 * of 1), the reward-skin progress, the shop's "new" flags and its ad counters. Each change is saved.
 */
using System;
using System.Linq;
using Modules.Core.Modules.Scripts.Model.Common;

namespace AssetsContent.Scripts.Game.Skins.Data
{
    public class SkinData : DataModel<SkinDataModel>
    {
        public event Action<string> OnSkinChanged;

        public string CurrentSkin => Data.EquippedSkinId;

        public string CurrentSkinIdProgress
        {
            get => Data.CurrentProgressionSkinId;
            set { Data.CurrentProgressionSkinId = value; Save(); }
        }

        public float CurrentSkinPercentProgress
        {
            get => CurrentSkinIdProgress != null && Data.skinsProgress.TryGetValue(CurrentSkinIdProgress, out var p) ? p : 0;
            set { Data.skinsProgress[CurrentSkinIdProgress] = value; Save(); }
        }

        public DateTime LastTimeAdClicked
        {
            get => Data.LastTimeAdClicked;
            set { Data.LastTimeAdClicked = value; Save(); }
        }

        public int CurrentAdClickedCount
        {
            get => Data.AdClickedCount;
            set { Data.AdClickedCount = value; Save(); }
        }

        public string[] GetUnlockedSkins() => Data.skinsProgress.Where(p => p.Value >= 1).Select(p => p.Key).ToArray();

        public bool IsSkinUnlocked(string id) => Data.skinsProgress.TryGetValue(id, out var p) && p >= 1;

        public void UpdateUnlockedSkins(SkinConfig skin)
        {
            Data.skinsProgress[skin.Id] = 1;
            Data.NeedNotify[ESkinType.PlayerSkin] = true;
            Save();
        }

        public void UpdateSkinsState(SkinConfig skin)
        {
            Data.EquippedSkinId = skin.Id;
            Save();
            OnSkinChanged?.Invoke(skin.Id);
        }

        public bool IsSkinHaveUpdateSkin(ESkinType type) => Data.NeedNotify.TryGetValue(type, out var notify) && notify;

        public void UpdateIsSkinHaveUpdateSkin(ESkinType type, bool value)
        {
            Data.NeedNotify[type] = value;
            Save();
        }

        public void IncrementAdClicked() => CurrentAdClickedCount++;
    }
}
