/*
 * Serializable outline look for one outline type: color, width, mode, overlay and frequency, plus
 * optional custom pulse size and duration.
 */
using System;
using UnityEngine;

namespace Content.Scripts.Outlines
{
    [Serializable]
    public class OutlineSettings
    {
        public OutlineType OutlineType;
        public Color OutlineColor;
        public float OutlineWidth;
        public Outline.Mode OutlineMode;
        public bool OverlayMode;
        public float OutlineFrequency;
        public bool NeedCustomPulseAnimation;
        public float PulseAnimationDelta;
        public float PulseAnimationDuration;
    }
}
