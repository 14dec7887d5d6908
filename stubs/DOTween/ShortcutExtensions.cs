// Stand-in for DOTween's shortcut extensions (ShortcutExtensions, DOTweenModuleUI): tweens of a Transform or
// CanvasGroup whose target is that component, and the DOKill/DOPlay controls of the tweens of a target. Punch
// and shake move around the start value and come back to it.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Each shortcut builds a TweenerCore or OffsetTweener over getter and setter lambdas on the
    /// component and makes the component its target, so DOKill and DOPlay on that component find
    /// it.
    /// </summary>
    public static class ShortcutExtensions
    {
        private static readonly System.Random s_random = new System.Random(7);

        /// <summary>
        /// snapping is ignored here and in the other shortcuts that take it; DOTween rounds the
        /// tweened values to whole numbers when it is true.
        /// </summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            Make(target, () => target.position, v => target.position = v, endValue, duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            Axis(target, () => target.position, v => target.position = v, 1, endValue, duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            Axis(target, () => target.localPosition, v => target.localPosition = v, 1, endValue, duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration) =>
            Make(target, () => target.localScale, v => target.localScale = v, endValue, duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleX(this Transform target, float endValue, float duration) =>
            Axis(target, () => target.localScale, v => target.localScale = v, 0, endValue, duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleZ(this Transform target, float endValue, float duration) =>
            Axis(target, () => target.localScale, v => target.localScale = v, 2, endValue, duration);

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, mode);

        public static TweenerCore<Quaternion, Quaternion, NoOptions> DORotateQuaternion(this Transform target, Quaternion endValue, float duration) =>
            Make<Quaternion, Quaternion, NoOptions>(target, () => target.rotation, v => target.rotation = v, endValue, duration);

        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false) =>
            Punch(target, () => target.localPosition, v => target.localPosition = v, punch, duration, vibrato, elasticity);

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) =>
            Punch(target, () => target.localScale, v => target.localScale = v, punch, duration, vibrato, elasticity);

        /// <summary>
        /// randomness is ignored in this stub; in DOTween it sets how far, from 0 to 180 degrees,
        /// each shake direction may turn from the last, with 0 shaking along one direction.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true, ShakeRandomnessMode randomnessMode = ShakeRandomnessMode.Full) =>
            Shake(target, () => target.localPosition, v => target.localPosition = v, duration, strength, vibrato, fadeOut, randomnessMode);

        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true, ShakeRandomnessMode randomnessMode = ShakeRandomnessMode.Full) =>
            Shake(target, () => target.localEulerAngles, v => target.localEulerAngles = v, duration, strength, vibrato, fadeOut, randomnessMode);

        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration) =>
            Make(target, () => target.alpha, v => target.alpha = v, endValue, duration);

        // The controls of every tween whose target (or id) is this component.
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
        public static int DOPlay(this Component target) => DOTween.Play(target);

        private static TweenerCore<T, T, VectorOptions> Make<T>(Component target, Func<T> get, Action<T> set, T end, float duration) =>
            Make<T, T, VectorOptions>(target, get, set, end, duration);

        private static TweenerCore<float, float, FloatOptions> Make(Component target, Func<float> get, Action<float> set, float end, float duration) =>
            Make<float, float, FloatOptions>(target, get, set, end, duration);

        private static TweenerCore<T1, T2, TOptions> Make<T1, T2, TOptions>(Component target, Func<T2> get, Action<T2> set, T2 end, float duration) where TOptions : struct =>
            new TweenerCore<T1, T2, TOptions>(get, set, end, duration) { target = target };

        // Tweens one axis: the others keep whatever they have when the tween starts.
        private static TweenerCore<Vector3, Vector3, VectorOptions> Axis(Component target, Func<Vector3> get, Action<Vector3> set, int axis, float end, float duration)
        {
            var endValue = Vector3.zero;
            endValue[axis] = end;
            var tween = Make(target, get, v =>
            {
                var current = get();
                current[axis] = v[axis];
                set(current);
            }, endValue, duration);
            tween.m_adjustEnd = (start, e) =>
            {
                start[axis] = e[axis];
                return start;
            };
            return tween;
        }

        // Euler angles; Fast takes the shortest way round on each axis.
        private static TweenerCore<Quaternion, Vector3, QuaternionOptions> Rotate(Component target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration, RotateMode mode)
        {
            var tween = Make<Quaternion, Vector3, QuaternionOptions>(target, get, set, end, duration);
            if (mode == RotateMode.Fast)
                tween.m_adjustEnd = (s, e) => new Vector3(s.x + Mathf.DeltaAngle(s.x, e.x), s.y + Mathf.DeltaAngle(s.y, e.y), s.z + Mathf.DeltaAngle(s.z, e.z));
            return tween;
        }

        // An oscillation of decreasing size, vibrato half-waves long; elasticity scales the swing back.
        private static Tweener Punch(Component target, Func<Vector3> get, Action<Vector3> set, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            var waves = Math.Max(1, vibrato);
            return new OffsetTweener(get, set, p =>
            {
                var wave = Mathf.Sin(p * waves * Mathf.PI);
                return punch * (wave * (1f - p) * (wave < 0f ? Mathf.Clamp01(elasticity) : 1f));
            }, duration) { target = target };
        }

        // Random offsets (alternating in Harmonic mode) about vibrato per second, fading out if asked, then
        // back to the start.
        private static Tweener Shake(Component target, Func<Vector3> get, Action<Vector3> set, float duration, Vector3 strength, int vibrato, bool fadeOut, ShakeRandomnessMode mode)
        {
            int count = Math.Max(2, (int)Math.Round(Math.Max(1, vibrato) * duration));
            var points = new Vector3[count + 1];
            for (int i = 1; i < count; i++)
            {
                var size = fadeOut ? 1f - (float)i / count : 1f;
                var sign = i % 2 == 0 ? 1f : -1f;
                points[i] = mode == ShakeRandomnessMode.Harmonic
                    ? strength * (sign * size * (0.5f + 0.5f * (float)s_random.NextDouble()))
                    : Vector3.Scale(strength, new Vector3(Next(), Next(), Next())) * size;
            }
            return new OffsetTweener(get, set, p =>
            {
                var at = Mathf.Clamp01(p) * count;
                int i = Math.Min((int)at, count - 1);
                return points[i] + (points[i + 1] - points[i]) * (at - i);
            }, duration) { target = target, m_ease = Ease.Linear };
        }

        private static float Next() => (float)(s_random.NextDouble() * 2.0 - 1.0);
    }
}
