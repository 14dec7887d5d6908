/*
 * Holds skin state as plain public fields: progress per skin id, unlocked ids, the equipped and
 * in-progress skins, notify flags per category and ad-click counts. Collections start empty rather
 * than null.
 */
using System;
using System.Collections.Generic;

namespace AssetsContent.Scripts.Game.Skins.Data
{
    public class SkinDataModel
    {
        public Dictionary<string, float> skinsProgress = new Dictionary<string, float>();
        public List<string> unlockedSkins = new List<string>();
        public string EquippedSkinId;
        public string CurrentProgressionSkinId;
        public ESkinType CurrentProgressionSkinCategory;
        public int LastLevelRewardIndex;

        public Dictionary<ESkinType, bool> NeedNotify = new Dictionary<ESkinType, bool>();
        public int AdClickedCount;
        public DateTime LastTimeAdClicked;
    }
}
