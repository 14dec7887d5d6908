// Stand-in for DOTween's chained settings and controls (TweenSettingsExtensions, TweenExtensions): Set...,
// On..., a sequence's Append/Insert/...Interval/AppendCallback, and Play, Pause, Restart, Kill. Loops and
// delay are fixed once the tween has started.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetId<T>(this T t, object objectId) where T : Tween { t.id = objectId; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween { if (!t.Locked) t.m_speedBased = isSpeedBased; return t; }

        /// <summary>
        /// The behaviour argument is ignored in this stub, which only stores the GameObject.
        /// DOTween instead pauses, plays, restarts or kills the tween, as the chosen LinkBehaviour
        /// says, when that GameObject is disabled, enabled or destroyed.
        /// </summary>
        public static T SetLink<T>(this T t, GameObject gameObject, LinkBehaviour behaviour = LinkBehaviour.KillOnDestroy) where T : Tween
        {
            t.m_link = gameObject;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (!t.Locked)
                t.m_loops = loops < -1 ? -1 : loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (!t.Locked)
                t.m_loopType = loopType;
            return t.SetLoops(loops);
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (!t.Locked)
                t.m_delay = Math.Max(0f, delay);
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.m_ease = ease;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.m_independent = isIndependentUpdate; return t; }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { t.onPlay = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }

        public static Sequence Append(this Sequence s, Tween t) => s.Add(s.End, t, null);
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) => s.Add(atPosition, t, null);
        public static Sequence AppendInterval(this Sequence s, float interval) => s.Interval(interval, false);
        public static Sequence PrependInterval(this Sequence s, float interval) => s.Interval(interval, true);
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) => s.Add(s.End, null, callback);
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween { t.Play(); return t; }
        public static T Pause<T>(this T t) where T : Tween { t.Pause(); return t; }
        public static T Restart<T>(this T t, bool includeDelay = true, float changeDelayTo = -1f) where T : Tween { t.Restart(includeDelay, changeDelayTo); return t; }
        public static void Kill(this Tween t, bool complete = false) => t.Kill(complete);
    }
}
