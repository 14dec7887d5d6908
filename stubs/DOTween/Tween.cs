// Stand-in for DOTween's tween types (DG.Tweening Tween, Tweener, Sequence, DG.Tweening.Core TweenerCore):
// a tween runs over game time on the engine's player loop (see DOTween.cs), after its delay, through its
// loops (Restart, Yoyo), easing its value and calling its callbacks. A sequence places tweens,
// intervals and callbacks on its own timeline and drives them itself.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// DOTween's Ease also has Flash, InFlash, OutFlash, InOutFlash and internal values, which this
    /// stub leaves out.
    /// </summary>
    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc,
        InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce
    }

    /// <summary>
    /// DOTween's LoopType also has Incremental, which this stub leaves out.
    /// </summary>
    public enum LoopType { Restart, Yoyo }
    /// <summary>
    /// DOTween's RotateMode also has FastBeyond360, WorldAxisAdd and LocalAxisAdd, while this stub
    /// has only Fast.
    /// </summary>
    public enum RotateMode { Fast }
    public enum ShakeRandomnessMode { Full, Harmonic }

    public enum LinkBehaviour
    {
        PauseOnDisable, PauseOnDisablePlayOnEnable, PauseOnDisableRestartOnEnable, PlayOnEnable, RestartOnEnable,
        KillOnDisable, KillOnDestroy
    }

    public abstract class Tween
    {
        public object id;
        public object target;
        public TweenCallback onPlay, onStepComplete, onComplete, onKill;
        internal TweenCallback onStart;

        internal float m_duration, m_delay, m_delayElapsed, m_time;
        internal int m_loops = 1;
        internal LoopType m_loopType;
        internal Ease m_ease;
        internal float m_overshoot = DOTween.defaultEaseOvershootOrAmplitude, m_period;
        internal bool m_independent, m_autoKill = DOTween.defaultAutoKill, m_speedBased;
        internal GameObject m_link;
        internal Sequence m_parent;
        internal bool m_active = true, m_playing = true, m_playPending = true, m_started, m_complete, m_evaluated;

        internal Tween() => TweenManager.Add(this);

        internal bool Locked => m_started || m_parent != null;
        internal int Loops => m_loops < 0 && m_parent != null ? 1 : m_loops;
        internal float FullDuration => Loops < 0 ? float.PositiveInfinity : m_duration * Loops;
        internal float SequencedDuration => m_delay + (m_loops < 0 ? m_duration : m_duration * m_loops);

        // Captures start values when the tween first runs (after its delay).
        internal abstract void Begin();

        // Shows the tween at progress p (0..1) of the given loop.
        internal abstract void Apply(float p, int loop);

        // Back to the start, silently (Restart, a sequence's new loop).
        internal virtual void Rewind()
        {
            if (m_started)
                Apply(0f, 0);
            m_time = 0f;
            m_complete = m_evaluated = false;
        }

        // One frame of a tween that is not inside a sequence.
        internal void Tick(float dt)
        {
            if (!m_active || !m_playing)
                return;
            if (m_delayElapsed < m_delay)
            {
                m_delayElapsed += dt;
                if (m_delayElapsed < m_delay)
                    return;
                dt = m_delayElapsed - m_delay;
                m_delayElapsed = m_delay;
            }
            if (!m_started)
                Startup();
            if (m_playPending)
            {
                m_playPending = false;
                Call(onPlay);
            }
            Goto(m_time + dt);
        }

        private void Startup()
        {
            m_started = true;
            Begin();
            if (m_loops < 0 && m_duration <= 0f)
                m_loops = 1;
            Call(onStart);
        }

        // Puts the tween at time t after its delay, calling the callbacks it passes.
        internal void Goto(float t)
        {
            if (!m_active)
                return;
            if (!m_started)
                Startup();
            var full = FullDuration;
            t = Math.Max(0f, Math.Min(t, full));
            if (m_evaluated && t == m_time)
                return;
            m_evaluated = true;
            var previous = m_time;
            if (m_duration > 0f && t > previous)
            {
                int from = (int)(previous / m_duration) + 1, to = (int)(t / m_duration);
                if (Loops >= 0)
                    to = Math.Min(to, Loops - 1);
                from = Math.Max(from, to - 100);
                for (int k = from; k <= to && m_active; k++)
                {
                    Evaluate(k - 1, 1f);
                    Call(onStepComplete);
                }
                if (!m_active)
                    return;
            }
            m_time = t;
            if (t >= full)
                Evaluate(Loops - 1, 1f);
            else if (m_duration > 0f)
            {
                int loop = (int)(t / m_duration);
                Evaluate(loop, (t - loop * m_duration) / m_duration);
            }
            else
                Evaluate(0, 1f);
            if (t >= full && !m_complete && m_active)
            {
                m_complete = true;
                Call(onStepComplete);
                Call(onComplete);
                if (m_parent == null)
                {
                    m_playing = false;
                    if (m_autoKill)
                        Kill(false);
                }
            }
            else if (t < full)
                m_complete = false;
        }

        private void Evaluate(int loop, float p) => Apply(m_loopType == LoopType.Yoyo && loop % 2 == 1 ? 1f - p : p, Math.Max(loop, 0));

        internal float Eased(float p) => Easing.Evaluate(this, p);

        internal void Kill(bool complete)
        {
            if (!m_active || m_parent != null)
                return;
            if (complete)
                CompleteNow();
            if (!m_active)
                return;
            m_active = m_playing = false;
            Deactivate();
            Call(onKill);
        }

        // Silently: a sequence's nested tweens when it dies, a tween whose target was destroyed.
        internal virtual void Deactivate()
        {
            m_active = m_playing = false;
            TweenManager.Remove(this);
        }

        internal void CompleteNow()
        {
            if (!m_active || m_loops < 0)
                return;
            m_delayElapsed = m_delay;
            Goto(FullDuration);
        }

        internal void Play()
        {
            if (!m_active || m_playing || m_complete)
                return;
            m_playing = m_playPending = true;
        }

        internal void Pause()
        {
            if (!m_active || !m_playing)
                return;
            m_playing = false;
        }

        internal void Restart(bool includeDelay, float changeDelayTo)
        {
            if (!m_active)
                return;
            Rewind();
            if (changeDelayTo >= 0f)
                m_delay = changeDelayTo;
            m_delayElapsed = includeDelay ? 0f : m_delay;
            m_playing = m_playPending = true;
        }

        internal static void Call(TweenCallback callback)
        {
            if (callback == null)
                return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener() => m_ease = DOTween.defaultEaseType;
    }

    // A tweener whose value is its start value plus an offset that returns to zero (punch, shake).
    internal sealed class OffsetTweener : Tweener
    {
        private readonly Func<Vector3> m_get;
        private readonly Action<Vector3> m_set;
        private readonly Func<float, Vector3> m_offset;
        private Vector3 m_start;

        internal OffsetTweener(Func<Vector3> get, Action<Vector3> set, Func<float, Vector3> offset, float duration)
        {
            m_get = get;
            m_set = set;
            m_offset = offset;
            m_duration = duration;
        }

        internal override void Begin() => m_start = m_get();
        internal override void Apply(float p, int loop) => m_set(m_start + m_offset(Eased(p)));
    }

    public sealed class Sequence : Tween
    {
        private sealed class Item
        {
            public float start;
            public Tween tween;
            public TweenCallback callback;
        }

        private readonly List<Item> m_items = new List<Item>();
        private float m_lastPosition = -1f;
        private int m_lastLoop;

        internal Sequence() => m_ease = Ease.Linear;

        internal Sequence Add(float at, Tween tween, TweenCallback callback, bool prepend = false)
        {
            if (m_started)
            {
                Debug.LogWarning("[DOTween] A sequence can't be changed once it has started");
                return this;
            }
            if (tween != null)
            {
                if (!tween.m_active || tween.m_parent != null)
                {
                    Debug.LogWarning("[DOTween] Only a live tween that is not in another sequence can be added to a sequence");
                    return this;
                }
                TweenManager.Remove(tween);
                tween.m_parent = this;
            }
            var length = tween?.SequencedDuration ?? 0f;
            if (prepend)
            {
                Shift(length);
                at = 0f;
            }
            var item = new Item { start = at, tween = tween, callback = callback };
            int index = m_items.FindLastIndex(i => i.start <= at) + 1;
            m_items.Insert(prepend ? 0 : index, item);
            m_duration = prepend ? m_duration + length : Math.Max(m_duration, at + length);
            return this;
        }

        internal Sequence Interval(float length, bool prepend)
        {
            if (m_started)
                return this;
            if (prepend)
                Shift(length);
            m_duration += length;
            return this;
        }

        internal float End => m_duration;

        private void Shift(float length)
        {
            foreach (var item in m_items)
                item.start += length;
        }

        internal override void Begin() { }

        internal override void Apply(float p, int loop)
        {
            var position = Eased(p) * m_duration;
            if (loop != m_lastLoop)
            {
                if (m_loopType != LoopType.Yoyo)
                    RewindItems();
                m_lastLoop = loop;
            }
            Run(m_lastPosition, position);
            m_lastPosition = position;
        }

        // Moves the timeline from one position to another: nested tweens follow, passed callbacks run.
        private void Run(float from, float to)
        {
            bool forward = to >= from;
            for (int n = 0; n < m_items.Count && m_active; n++)
            {
                var item = m_items[forward ? n : m_items.Count - 1 - n];
                if (item.callback != null)
                {
                    if (forward ? from < item.start && item.start <= to : to <= item.start && item.start < from)
                        Call(item.callback);
                    continue;
                }
                var local = to - item.start - item.tween.m_delay;
                if (local < 0f && !item.tween.m_started)
                    continue;
                item.tween.Goto(local);
            }
        }

        private void RewindItems()
        {
            for (int n = m_items.Count - 1; n >= 0; n--)
                m_items[n].tween?.Rewind();
            m_lastPosition = -1f;
        }

        internal override void Rewind()
        {
            RewindItems();
            m_lastLoop = 0;
            m_time = 0f;
            m_complete = m_evaluated = false;
        }

        internal override void Deactivate()
        {
            base.Deactivate();
            foreach (var item in m_items)
                item.tween?.Deactivate();
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    // A tweener from a start value (read when it starts) to an end value, of one of the value types of
    // ValueMath (float, double, Vector3, Quaternion).
    public sealed class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T2 startValue, endValue;
        private readonly Func<T2> m_get;
        private readonly Action<T2> m_set;
        internal Func<T2, T2, T2> m_adjustEnd;

        internal TweenerCore(Func<T2> get, Action<T2> set, T2 end, float duration)
        {
            m_get = get;
            m_set = set;
            endValue = end;
            m_duration = duration;
        }

        internal override void Begin()
        {
            startValue = m_get();
            if (m_adjustEnd != null)
                endValue = m_adjustEnd(startValue, endValue);
            if (m_speedBased)
                m_duration = m_duration > 0f ? ValueMath<T2>.Distance(startValue, endValue) / m_duration : 0f;
        }

        internal override void Apply(float p, int loop)
        {
            var eased = Eased(p);
            m_set(ValueMath<T2>.Lerp(startValue, endValue, eased));
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    /// <summary>
    /// These option structs are empty in this stub, while DOTween's carry settings such as snapping
    /// (FloatOptions, VectorOptions) and an axis constraint (VectorOptions).
    /// </summary>
    public struct NoOptions { }
    public struct FloatOptions { }
    public struct VectorOptions { }
    public struct QuaternionOptions { }
}
