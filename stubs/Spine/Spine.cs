// Stand-in for the Spine runtime (Spine, Spine.Unity): a SkeletonGraphic keeps its skeleton and animation
// state; setting an animation is logged and kept per track. Nothing is drawn or animated.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Skeleton
    {
        public void SetToSetupPose() { }
    }

    public class TrackEntry
    {
        public string Animation { get; internal set; }
    }

    public class AnimationState
    {
        private readonly Dictionary<int, TrackEntry> m_tracks = new Dictionary<int, TrackEntry>();

        public float TimeScale { get; set; } = 1f;
        public void ClearTracks() => m_tracks.Clear();
        public TrackEntry GetCurrent(int trackIndex) => m_tracks.TryGetValue(trackIndex, out var entry) ? entry : null;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Debug.Log($"[Spine] track {trackIndex} plays {animationName}{(loop ? " (loop)" : "")}");
            return m_tracks[trackIndex] = new TrackEntry { Animation = animationName };
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : UnityEngine.UI.Graphic
    {
        public Skeleton skeleton { get; } = new Skeleton();
        public Spine.AnimationState AnimationState { get; } = new Spine.AnimationState();
        public string startingAnimation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SpineAnimation : PropertyAttribute { }
}
