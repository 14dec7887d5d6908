using System.Collections.Generic;

namespace AssetsContent.Scripts.Game.Skins.Data
{
    public class SkinDataModel
    {
        public Dictionary<string, float> skinsProgress;
        public string EquippedSkinId;
        public string CurrentProgressionSkinId;
        public ESkinType CurrentProgressionSkinCategory;
        public int LastLevelRewardIndex;

        public Dictionary<ESkinType, bool> NeedNotify;
    }
}
