/*
 * Serializable graphics settings for one quality tier. The Range attributes limit the inspector
 * sliders to 0-4 cascades, 0-8 anti-aliasing, a particle raycast budget of 0-50 and a texture
 * limit of 0-7.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

namespace Raldetra.QualitySystem.Analyzer
{
    [Serializable]
    public class QualityData
    {
        public ShadowResolution ShadowResolution;
        public ShadowQuality ShadowQuality;
        [Range(0, 4)] public int ShadowCascades;
        [Range(0, 8)] public int AntiAliasing;
        [Range(0, 50)] public int ParticleRaycastBudget;
        [Range(0, 7)] public int MasterTextureLimit;
    }
}
