// Stand-in for DOTween's static API (DOTween, DOVirtual), its tween manager and its ease curves. Live tweens
// are updated once a frame from PlayerLoop.Updated with Time.deltaTime (Time.unscaledDeltaTime after
// SetUpdate(true)); a tween whose target or link is a destroyed engine object is dropped. Ease curves are
// the usual Sine/Quad/Cubic/Quart/Quint/Expo/Circ/Elastic/Back/Bounce families.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    /// <summary>
    /// Tweens are made through TweenerCore constructors; Kill and Play act on the live top-level
    /// tweens in TweenManager (all of them when given null), which ticks them each frame and is
    /// emptied when the player loop resets.
    /// </summary>
    public static class DOTween
    {
        public static Ease defaultEaseType = Ease.OutQuad;
        public static float defaultEaseOvershootOrAmplitude = 1.70158f;
        public static bool defaultAutoKill = true;

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            new TweenerCore<float, float, FloatOptions>(() => getter(), v => setter(v), endValue, duration);

        public static TweenerCore<double, double, NoOptions> To(DOGetter<double> getter, DOSetter<double> setter, double endValue, float duration) =>
            new TweenerCore<double, double, NoOptions>(() => getter(), v => setter(v), endValue, duration);

        // A virtual tween: the setter gets the values from start to end.
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration) =>
            new TweenerCore<float, float, FloatOptions>(() => startValue, v => setter(v), endValue, duration);

        public static Sequence Sequence() => new Sequence();

        public static int Kill(object targetOrId, bool complete = false) => Each(targetOrId, t => t.Kill(complete));
        public static int Play(object targetOrId) => Each(targetOrId, t => t.Play());

        private static int Each(object targetOrId, Action<Tween> action)
        {
            var tweens = TweenManager.Live.Where(t => targetOrId == null || Matches(t, targetOrId)).ToList();
            foreach (var tween in tweens)
                action(tween);
            return tweens.Count;
        }

        internal static bool Matches(Tween tween, object targetOrId) =>
            ReferenceEquals(tween.target, targetOrId) || ReferenceEquals(tween.id, targetOrId)
            || !(targetOrId is Object) && tween.id != null && tween.id.Equals(targetOrId);
    }

    public static class DOVirtual
    {
        // Calls back once the delay has passed (on each loop when looped).
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            var sequence = DOTween.Sequence().AppendInterval(delay);
            sequence.onStepComplete = callback;
            sequence.m_independent = ignoreTimeScale;
            return sequence;
        }
    }

    internal static class TweenManager
    {
        private static readonly List<Tween> s_tweens = new List<Tween>();
        private static bool s_hooked;

        static TweenManager() => PlayerLoop.Resetting += Clear;

        internal static IEnumerable<Tween> Live => s_tweens.Where(t => t.m_active && t.m_parent == null);

        internal static void Add(Tween tween)
        {
            s_tweens.Add(tween);
            if (!s_hooked)
            {
                s_hooked = true;
                PlayerLoop.Updated += Update;
            }
        }

        internal static void Remove(Tween tween) => s_tweens.Remove(tween);

        internal static void Clear()
        {
            s_tweens.Clear();
            if (s_hooked)
                PlayerLoop.Updated -= Update;
            s_hooked = false;
        }

        private static void Update()
        {
            foreach (var tween in s_tweens.ToArray())
            {
                if (!tween.m_active || tween.m_parent != null)
                    continue;
                if (Gone(tween.target as Object) || Gone(tween.m_link))
                {
                    tween.Deactivate();
                    continue;
                }
                var dt = tween.m_independent ? Time.unscaledDeltaTime : Time.deltaTime;
                try
                {
                    tween.Tick(dt);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            s_tweens.RemoveAll(t => !t.m_active || t.m_parent != null);
        }

        private static bool Gone(Object o) => !(o is null) && o == null;
    }

    internal static class Easing
    {
        internal static float Evaluate(Tween tween, float p)
        {
            return Evaluate(tween.m_ease, p, tween.m_overshoot, tween.m_period);
        }

        internal static float Evaluate(Ease ease, float p, float overshoot, float period)
        {
            if (ease == Ease.Unset)
                ease = DOTween.defaultEaseType;
            if (ease < Ease.InSine || ease > Ease.InOutBounce)
                return p;
            int family = (ease - Ease.InSine) / 3, kind = (ease - Ease.InSine) % 3;
            switch (kind)
            {
                case 0: return In(family, p, overshoot, period);
                case 1: return 1f - In(family, 1f - p, overshoot, period);
                default: return p < 0.5f ? In(family, 2f * p, overshoot, period) / 2f : 1f - In(family, 2f - 2f * p, overshoot, period) / 2f;
            }
        }

        // The In form of each family; Out and InOut are its mirror images.
        private static float In(int family, float x, float overshoot, float period)
        {
            switch (family)
            {
                case 0: return 1f - MathF.Cos(x * MathF.PI / 2f);
                case 1: return x * x;
                case 2: return x * x * x;
                case 3: return x * x * x * x;
                case 4: return x * x * x * x * x;
                case 5: return x <= 0f ? 0f : MathF.Pow(2f, 10f * x - 10f);
                case 6: return 1f - MathF.Sqrt(MathF.Max(0f, 1f - x * x));
                // Elastic here ignores the overshoot argument; DOTween takes that value as the
                // amplitude of Elastic eases.
                case 7:
                    if (x <= 0f || x >= 1f)
                        return x;
                    var p = period > 0f ? period : 0.3f;
                    return -MathF.Pow(2f, 10f * x - 10f) * MathF.Sin((x - 1f - p / 4f) * 2f * MathF.PI / p);
                case 8: return x * x * ((overshoot + 1f) * x - overshoot);
                default: return 1f - OutBounce(1f - x);
            }
        }

        private static float OutBounce(float x)
        {
            const float n = 7.5625f, d = 2.75f;
            if (x < 1f / d)
                return n * x * x;
            if (x < 2f / d)
                return n * (x -= 1.5f / d) * x + 0.75f;
            if (x < 2.5f / d)
                return n * (x -= 2.25f / d) * x + 0.9375f;
            return n * (x -= 2.625f / d) * x + 0.984375f;
        }
    }

    // Interpolation (unclamped, for overshooting eases) and distance (speed-based tweens) of each value type a
    // tweener can carry.
    internal static class ValueMath<T>
    {
        internal static readonly Func<T, T, float, T> Lerp;
        internal static readonly Func<T, T, float> Distance;

        static ValueMath()
        {
            object lerp, distance;
            var type = typeof(T);
            // Only float, double, Vector3 and Quaternion values are supported here; DOTween also
            // tweens types such as Color, Vector2 and int.
            if (type == typeof(float))
                (lerp, distance) = (F<float>((a, b, t) => a + (b - a) * t), D<float>((a, b) => Math.Abs(b - a)));
            else if (type == typeof(double))
                (lerp, distance) = (F<double>((a, b, t) => a + (b - a) * t), D<double>((a, b) => (float)Math.Abs(b - a)));
            else if (type == typeof(Vector3))
                (lerp, distance) = (F<Vector3>((a, b, t) => a + (b - a) * t), D<Vector3>((a, b) => (b - a).magnitude));
            else if (type == typeof(Quaternion))
                (lerp, distance) = (F<Quaternion>(Quaternion.SlerpUnclamped), D<Quaternion>(Quaternion.Angle));
            else
                throw new NotSupportedException($"DOTween stand-in: no tweening of {type.Name} values");
            Lerp = (Func<T, T, float, T>)lerp;
            Distance = (Func<T, T, float>)distance;
        }

        private static Func<V, V, float, V> F<V>(Func<V, V, float, V> f) => f;
        private static Func<V, V, float> D<V>(Func<V, V, float> f) => f;
    }
}
