/*
 * Pairs an item effect type with its particle system, serializable for the inspector.
 */
using UnityEngine;

namespace Content.Scripts.Game.Items.Base
{
    [System.Serializable]
    public class ItemVfxData
    {
        public ItemVfxType Type;
        public ParticleSystem vfx;
    }
}
