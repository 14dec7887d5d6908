/*
 * Pairs a character effect type with its particle system so it can be set up in the inspector.
 */
using System;
using UnityEngine;

namespace Content.Scripts.BaseCharacters
{
    [Serializable]
    public class VfxData
    {
        public VfxType Type;
        public ParticleSystem vfx;
    }
}
