using AssetsContent.Scripts.Game.Skins;

namespace AssetsContent.Scripts.UI.Panels.RewardSkin
{
    public class SkinRewardProgressData
    {
        public ESkinType Type;
        public float Percent;
        public int LevelsCountForFull;
    }
}
