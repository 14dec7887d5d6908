/*
 * Groups an array of SkinConfig entries under one ESkinType.
 */
using System;

namespace AssetsContent.Scripts.Game.Skins
{
    [Serializable]
    public struct SkinTypeConfigs
    {
        public ESkinType SkinType;
        public SkinConfig[] Data;
    }
}
