// Stand-in for DOTween's chained settings and controls (TweenSettingsExtensions, TweenExtensions): Set...,
// On..., a sequence's Append/Join/Insert/Prepend/...Interval/...Callback, and Play, Pause, Restart, Kill,
// Complete, IsActive, IsPlaying, WaitForCompletion. Loops and delay are fixed once the tween has started.
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.m_autoKill = autoKillOnCompletion; return t; }
        public static T SetId<T>(this T t, object objectId) where T : Tween { t.id = objectId; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { if (!t.Locked) t.m_relative = isRelative; return t; }
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween { if (!t.Locked) t.m_speedBased = isSpeedBased; return t; }
        public static T SetRecyclable<T>(this T t, bool recyclable = true) where T : Tween => t;

        public static T SetLink<T>(this T t, GameObject gameObject, LinkBehaviour behaviour = LinkBehaviour.KillOnDestroy) where T : Tween
        {
            t.m_link = gameObject;
            t.m_linkBehaviour = behaviour;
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

        public static T SetDelay<T>(this T t, float delay, bool asPrependedIntervalIfSequence) where T : Tween
        {
            if (asPrependedIntervalIfSequence && t is Sequence sequence)
                sequence.Interval(delay, true);
            else
                t.SetDelay(delay);
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.m_ease = ease;
            t.m_curve = null;
            t.m_easeFunction = null;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween { t.m_overshoot = overshoot; return t.SetEase(ease); }

        public static T SetEase<T>(this T t, Ease ease, float amplitude, float period) where T : Tween
        {
            t.m_overshoot = amplitude;
            t.m_period = period;
            return t.SetEase(ease);
        }

        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween { t.SetEase(Ease.INTERNAL_Custom).m_curve = animCurve; return t; }
        public static T SetEase<T>(this T t, EaseFunction customEase) where T : Tween { t.SetEase(Ease.INTERNAL_Custom).m_easeFunction = customEase; return t; }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.m_independent = isIndependentUpdate; return t; }
        public static T SetUpdate<T>(this T t, UpdateType updateType) where T : Tween => t;
        public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate) where T : Tween => t.SetUpdate(isIndependentUpdate);

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { t.onPlay = action; return t; }
        public static T OnPause<T>(this T t, TweenCallback action) where T : Tween { t.onPause = action; return t; }
        public static T OnRewind<T>(this T t, TweenCallback action) where T : Tween { t.onRewind = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }

        public static Sequence Append(this Sequence s, Tween t) => s.Add(s.End, t, null);
        public static Sequence Prepend(this Sequence s, Tween t) => s.Add(0f, t, null, true);
        public static Sequence Join(this Sequence s, Tween t) => s.Add(s.LastStart, t, null);
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) => s.Add(atPosition, t, null);
        public static Sequence AppendInterval(this Sequence s, float interval) => s.Interval(interval, false);
        public static Sequence PrependInterval(this Sequence s, float interval) => s.Interval(interval, true);
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) => s.Add(s.End, null, callback);
        public static Sequence PrependCallback(this Sequence s, TweenCallback callback) => s.Add(0f, null, callback);
        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback) => s.Add(atPosition, null, callback);
        public static Sequence JoinCallback(this Sequence s, TweenCallback callback) => s.Add(s.LastStart, null, callback);
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween { t.Play(); return t; }
        public static T Pause<T>(this T t) where T : Tween { t.Pause(); return t; }
        public static T Restart<T>(this T t, bool includeDelay = true, float changeDelayTo = -1f) where T : Tween { t.Restart(includeDelay, changeDelayTo); return t; }

        public static void TogglePause(this Tween t)
        {
            if (t.m_playing)
                t.Pause();
            else
                t.Play();
        }

        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (!t.m_active)
                return;
            t.Rewind();
            t.m_delayElapsed = includeDelay ? 0f : t.m_delay;
            t.m_playing = false;
            Tween.Call(t.onRewind);
        }

        public static void Goto(this Tween t, float to, bool andPlay = false)
        {
            if (!t.m_active)
                return;
            t.m_delayElapsed = t.m_delay;
            t.Goto(to);
            if (andPlay)
                t.Play();
            else
                t.m_playing = false;
        }

        public static void Complete(this Tween t) => t.CompleteNow();
        public static void Complete(this Tween t, bool withCallbacks) => t.CompleteNow();
        public static void Kill(this Tween t, bool complete = false) => t.Kill(complete);

        public static bool IsActive(this Tween t) => t != null && t.m_active;
        public static bool IsPlaying(this Tween t) => t.m_active && t.m_playing;
        public static bool IsComplete(this Tween t) => t.m_complete;
        public static float Duration(this Tween t, bool includeLoops = true) => includeLoops ? t.FullDuration : t.m_duration;
        public static float Elapsed(this Tween t, bool includeLoops = true) => includeLoops || t.m_duration <= 0f ? t.m_time : t.m_time % t.m_duration;
        public static float ElapsedPercentage(this Tween t, bool includeLoops = true) =>
            includeLoops ? (float.IsInfinity(t.FullDuration) || t.FullDuration <= 0f ? 0f : t.m_time / t.FullDuration) : t.m_duration <= 0f ? 1f : t.Elapsed(false) / t.m_duration;
        public static int CompletedLoops(this Tween t) => t.m_completedLoops;
        public static int Loops(this Tween t) => t.m_loops;
        public static float Delay(this Tween t) => t.m_delay;

        // For a coroutine: waits until the tween completes or is killed.
        public static CustomYieldInstruction WaitForCompletion(this Tween t) => new WaitWhile(() => t.m_active && !t.m_complete);
        public static CustomYieldInstruction WaitForKill(this Tween t) => new WaitWhile(() => t.m_active);

        public static Task AsyncWaitForCompletion(this Tween t)
        {
            var source = new TaskCompletionSource<bool>();
            if (!t.m_active || t.m_complete)
                source.TrySetResult(true);
            else
                t.m_finished += () => source.TrySetResult(true);
            return source.Task;
        }
    }
}
