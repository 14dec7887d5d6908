// Stand-in for DOTween's shortcut extensions (ShortcutExtensions, DOTweenModuleUI): tweens of a Transform,
// RectTransform, Graphic, Image or Slider whose target is that component, and the DOKill/DOPlay/... controls
// of the tweens of a target. Punch and shake move around the start value and come back to it.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        private static readonly System.Random s_random = new System.Random(7);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            Make(target, () => target.position, v => target.position = v, endValue, duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
            Axis(target, () => target.position, v => target.position = v, 0, endValue, duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            Axis(target, () => target.position, v => target.position = v, 1, endValue, duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false) =>
            Axis(target, () => target.position, v => target.position = v, 2, endValue, duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            Make(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
            Axis(target, () => target.localPosition, v => target.localPosition = v, 0, endValue, duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            Axis(target, () => target.localPosition, v => target.localPosition = v, 1, endValue, duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false) =>
            Axis(target, () => target.localPosition, v => target.localPosition = v, 2, endValue, duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration) =>
            Make(target, () => target.localScale, v => target.localScale = v, endValue, duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleX(this Transform target, float endValue, float duration) =>
            Axis(target, () => target.localScale, v => target.localScale = v, 0, endValue, duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleY(this Transform target, float endValue, float duration) =>
            Axis(target, () => target.localScale, v => target.localScale = v, 1, endValue, duration);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleZ(this Transform target, float endValue, float duration) =>
            Axis(target, () => target.localScale, v => target.localScale = v, 2, endValue, duration);

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, mode);

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Rotate(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, mode);

        public static TweenerCore<Quaternion, Quaternion, NoOptions> DORotateQuaternion(this Transform target, Quaternion endValue, float duration) =>
            Make<Quaternion, Quaternion, NoOptions>(target, () => target.rotation, v => target.rotation = v, endValue, duration);

        public static TweenerCore<Quaternion, Quaternion, NoOptions> DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration) =>
            Make<Quaternion, Quaternion, NoOptions>(target, () => target.localRotation, v => target.localRotation = v, endValue, duration);

        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false) =>
            Punch(target, () => target.localPosition, v => target.localPosition = v, punch, duration, vibrato, elasticity);

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) =>
            Punch(target, () => target.localScale, v => target.localScale = v, punch, duration, vibrato, elasticity);

        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) =>
            Punch(target, () => target.localEulerAngles, v => target.localEulerAngles = v, punch, duration, vibrato, elasticity);

        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true, ShakeRandomnessMode randomnessMode = ShakeRandomnessMode.Full) =>
            target.DOShakePosition(duration, new Vector3(strength, strength, strength), vibrato, randomness, snapping, fadeOut, randomnessMode);

        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true, ShakeRandomnessMode randomnessMode = ShakeRandomnessMode.Full) =>
            Shake(target, () => target.localPosition, v => target.localPosition = v, duration, strength, vibrato, fadeOut, randomnessMode);

        public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90f, int vibrato = 10, float randomness = 90f, bool fadeOut = true, ShakeRandomnessMode randomnessMode = ShakeRandomnessMode.Full) =>
            target.DOShakeRotation(duration, new Vector3(strength, strength, strength), vibrato, randomness, fadeOut, randomnessMode);

        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true, ShakeRandomnessMode randomnessMode = ShakeRandomnessMode.Full) =>
            Shake(target, () => target.localEulerAngles, v => target.localEulerAngles = v, duration, strength, vibrato, fadeOut, randomnessMode);

        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool fadeOut = true, ShakeRandomnessMode randomnessMode = ShakeRandomnessMode.Full) =>
            Shake(target, () => target.localScale, v => target.localScale = v, duration, new Vector3(strength, strength, strength), vibrato, fadeOut, randomnessMode);

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
            Make(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration);

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            var tween = Make(target, () => target.anchoredPosition, v => target.anchoredPosition = new Vector2(v.x, target.anchoredPosition.y), new Vector2(endValue, 0f), duration);
            tween.m_adjustEnd = (start, end) => new Vector2(end.x, start.y);
            return tween;
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            var tween = Make(target, () => target.anchoredPosition, v => target.anchoredPosition = new Vector2(target.anchoredPosition.x, v.y), new Vector2(0f, endValue), duration);
            tween.m_adjustEnd = (start, end) => new Vector2(start.x, end.y);
            return tween;
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
            Make(target, () => target.sizeDelta, v => target.sizeDelta = v, endValue, duration);

        public static Tweener DOPunchAnchorPos(this RectTransform target, Vector2 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false) =>
            Punch(target, () => target.anchoredPosition, v => target.anchoredPosition = v, punch, duration, vibrato, elasticity);

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Graphic target, Color endValue, float duration) =>
            Make(target, () => target.color, v => target.color = v, endValue, duration);

        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration) =>
            Make(target, () => target.alpha, v => target.alpha = v, endValue, duration);

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Graphic target, float endValue, float duration)
        {
            var tween = Make(target, () => target.color, v => target.color = v, default(Color), duration);
            tween.m_adjustEnd = (start, end) => new Color(start.r, start.g, start.b, endValue);
            return tween;
        }

        public static TweenerCore<float, float, FloatOptions> DOFillAmount(this Image target, float endValue, float duration) =>
            Make(target, () => target.fillAmount, v => target.fillAmount = v, Mathf.Clamp01(endValue), duration);

        public static TweenerCore<float, float, FloatOptions> DOValue(this Slider target, float endValue, float duration, bool snapping = false) =>
            Make(target, () => target.value, v => target.value = snapping ? Mathf.Round(v) : v, endValue, duration);

        // The controls of every tween whose target (or id) is this component.
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
        public static int DOComplete(this Component target, bool withCallbacks = false) => DOTween.Complete(target, withCallbacks);
        public static int DOPause(this Component target) => DOTween.Pause(target);
        public static int DOPlay(this Component target) => DOTween.Play(target);
        public static int DORestart(this Component target, bool includeDelay = true) => DOTween.Restart(target, includeDelay);

        public static int DOTogglePause(this Component target)
        {
            var tweens = DOTween.TweensByTarget(target);
            foreach (var tween in tweens)
                tween.TogglePause();
            return tweens.Count;
        }

        private static TweenerCore<T, T, VectorOptions> Make<T>(Component target, Func<T> get, Action<T> set, T end, float duration) =>
            Make<T, T, VectorOptions>(target, get, set, end, duration);

        private static TweenerCore<Color, Color, ColorOptions> Make(Component target, Func<Color> get, Action<Color> set, Color end, float duration) =>
            Make<Color, Color, ColorOptions>(target, get, set, end, duration);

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

        // Euler angles; Fast takes the shortest way round on each axis, the Add modes add to the start.
        private static TweenerCore<Quaternion, Vector3, QuaternionOptions> Rotate(Component target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration, RotateMode mode)
        {
            var tween = Make<Quaternion, Vector3, QuaternionOptions>(target, get, set, end, duration);
            if (mode == RotateMode.Fast)
                tween.m_adjustEnd = (s, e) => new Vector3(s.x + Mathf.DeltaAngle(s.x, e.x), s.y + Mathf.DeltaAngle(s.y, e.y), s.z + Mathf.DeltaAngle(s.z, e.z));
            else if (mode != RotateMode.FastBeyond360)
                tween.m_relative = true;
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

        private static Tweener Punch(Component target, Func<Vector2> get, Action<Vector2> set, Vector2 punch, float duration, int vibrato, float elasticity) =>
            Punch(target, () => (Vector3)get(), (Vector3 v) => set(v), (Vector3)punch, duration, vibrato, elasticity);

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
