/*
 * Serializable pairing of a cost kind with an integer amount.
 */
using System;

namespace AssetsContent.Scripts.Game.Skins
{
    [Serializable]
    public struct CostData
    {
        public CostType CostType;
        public int Value;
    }
}
