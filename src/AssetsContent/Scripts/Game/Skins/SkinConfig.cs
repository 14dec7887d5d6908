/*
 * Serializable skin record keyed by a string Id, whose SkinInfo bundles the name, default flag,
 * price and cost data, icon and mesh for that skin.
 */
using System;
using UnityEngine;

namespace AssetsContent.Scripts.Game.Skins
{
    [Serializable]
    public struct SkinConfig
    {
        public string Id;
        public SkinInfo Info;
    }

    [Serializable]
    public class SkinInfo
    {
        public string Name;
        public bool IsDefault;
        public int Price;
        public CostData CostData;
        public SkinIconData IconData;
        public Mesh SkinMesh;
    }
}
