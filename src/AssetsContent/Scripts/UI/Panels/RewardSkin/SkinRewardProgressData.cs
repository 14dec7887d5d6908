/*
 * Holds reward progress as a percent and the number of levels needed to fill it, with the type
 * fixed to player skin.
 */
using AssetsContent.Scripts.Game.Skins;

namespace AssetsContent.Scripts.UI.Panels.RewardSkin
{
    public class SkinRewardProgressData
    {
        public ESkinType Type;
        public float Percent;
        public int LevelsCountForFull;

        public SkinRewardProgressData(float percent, float levelsCountForFull)
        {
            Type = ESkinType.PlayerSkin;
            Percent = percent;
            // The cast truncates toward zero, so 2.9 gives 2.
            LevelsCountForFull = (int)levelsCountForFull;
        }
    }
}
