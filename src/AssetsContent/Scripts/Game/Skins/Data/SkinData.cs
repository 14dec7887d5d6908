/*
 * The saved skin state (SkinDataModel), kept like User: the equipped skin (only an unlocked one), the unlocked
 * skins, the reward-skin progress, the shop's "new" flags and its ad counters. Each change is saved.
 */
using System;
using Modules.Core.Modules.Scripts.Model.Common;

namespace AssetsContent.Scripts.Game.Skins.Data
{
    public class SkinData : DataModel<SkinDataModel>
    {
        /// <summary>
        /// Raised only by UpdateSkinsState, after the save, with the id of the newly equipped skin.
        /// </summary>
        public event Action<string> OnSkinChanged;

        public string CurrentSkin => Data.EquippedSkinId;

        public string CurrentSkinIdProgress
        {
            get => Data.CurrentProgressionSkinId;
            set { Data.CurrentProgressionSkinId = value; Save(); }
        }

        public float CurrentSkinPercentProgress
        {
            // The getter falls back to 0 when no progression skin is set or the skin has no entry
            // yet. The setter writes under CurrentSkinIdProgress, so set that id first.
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

        public string[] GetUnlockedSkins() => Data.unlockedSkins.ToArray();

        public bool IsSkinUnlocked(string id) => Data.unlockedSkins.Contains(id);

        /// <summary>
        /// The id is added only once, so repeated unlocks leave no duplicate. The PlayerSkin notice
        /// flag is raised and saved on every call, whatever the skin's type and even if the skin
        /// was already unlocked.
        /// </summary>
        public void UpdateUnlockedSkins(SkinConfig skin)
        {
            if (!IsSkinUnlocked(skin.Id))
                Data.unlockedSkins.Add(skin.Id);
            Data.NeedNotify[ESkinType.PlayerSkin] = true;
            Save();
        }

        /// <summary>
        /// Equipping a skin that is not unlocked is ignored silently: nothing is saved and no event
        /// is raised.
        /// </summary>
        public void UpdateSkinsState(SkinConfig skin)
        {
            if (!IsSkinUnlocked(skin.Id))
                return;
            Data.EquippedSkinId = skin.Id;
            Save();
            OnSkinChanged?.Invoke(skin.Id);
        }

        /// <summary>
        /// A type with no entry counts as having no notice.
        /// </summary>
        public bool IsSkinHaveUpdateSkin(ESkinType type) => Data.NeedNotify.TryGetValue(type, out var notify) && notify;

        public void UpdateIsSkinHaveUpdateSkin(ESkinType type, bool value)
        {
            Data.NeedNotify[type] = value;
            Save();
        }

        /// <summary>
        /// The increment goes through the property, so each click is saved at once.
        /// </summary>
        public void IncrementAdClicked() => CurrentAdClickedCount++;
    }
}
