/*
 * Animates an item with two coroutines that restart independently. One waits a delay, then passes
 * a duration and its reciprocal speed to the Animator and fires its show trigger. The other moves
 * the local position along a curve from where it stands, through a random scatter point, to a
 * finish point, then calls back with the item itself.
 */
using System;
using System.Collections;
using Raldetra.Core.Modules.Scripts.Extensions;

namespace Modules.Core.Modules.Scripts.UI.Tools;

using UnityEngine;

public class FlyItemToUI : MonoBehaviour
{
    [SerializeField] protected Animator m_Animator;
    private Coroutine m_ShowAppearanceAnimationCoroutine;
    private Action<FlyItemToUI> OnPrevFinished;
    private Coroutine m_ShowFlyAnimationCoroutine;

    private Vector3 m_StartPosition;
    private Vector3 m_OffsetPosition;
    private Vector3 m_FinishPosition;

    private void OnDestroy()
    {
    }

    public void ShowAppearanceAnimation(float delay, float duration)
    {
        // Stopping the pending coroutine means a repeated call replaces the earlier delay instead
        // of firing a second trigger.
        if (m_ShowAppearanceAnimationCoroutine != null) StopCoroutine(m_ShowAppearanceAnimationCoroutine);
        m_ShowAppearanceAnimationCoroutine = StartCoroutine(ShowAppearanceAnimationCoroutine(delay, duration));
    }

    private IEnumerator ShowAppearanceAnimationCoroutine(float delay, float duration)
    {
        yield return new WaitForSeconds(delay);
        m_Animator.SetFloat(FlyItemAnimatorKeys.appearance_anim_duration, duration);
        // The speed is the reciprocal of the duration, e.g. 0.5 seconds gives 2.
        m_Animator.SetFloat(FlyItemAnimatorKeys.appearance_anim_speed, 1f / duration);
        m_Animator.SetTrigger(FlyItemAnimatorKeys.show_item);
    }

    public void ShowFlyAnimation(Camera gameCamera, Vector3 finishPosition, Vector4 flyOffsetPositions, float delay,
        float duration, Action<FlyItemToUI> onFinished)
    {
        // A stopped flight never reaches its end, so the onFinished of an interrupted call is
        // never invoked.
        if (m_ShowFlyAnimationCoroutine != null) StopCoroutine(m_ShowFlyAnimationCoroutine);
        // The coroutine reads this field rather than its finishPosition parameter, so it must be
        // set before starting.
        m_FinishPosition = finishPosition;
        m_ShowFlyAnimationCoroutine = StartCoroutine(ShowFlyAnimationCoroutine(gameCamera, finishPosition, flyOffsetPositions, delay, duration,
            onFinished));
    }

    private IEnumerator ShowFlyAnimationCoroutine(Camera gameCamera, Vector3 finishPosition,
        Vector4 flyOffsetPositions, float delay, float duration,
        Action<FlyItemToUI> onFinished)
    {
        // Scatters inside the offset ranges (left, right, down, up), then curves to the finish.
        m_StartPosition = transform.localPosition;
        // The two-argument Vector3 leaves z at zero, so the scatter stays in the local XY plane.
        m_OffsetPosition = m_StartPosition + new Vector3(UnityEngine.Random.Range(-flyOffsetPositions.x, flyOffsetPositions.y),
            UnityEngine.Random.Range(-flyOffsetPositions.z, flyOffsetPositions.w));
        yield return new WaitForSeconds(delay);
        // Progress runs from 0 toward 1, e.g. duration 0.5 and t 0.25 give 0.5.
        for (var t = 0f; t < duration; t += Time.deltaTime)
        {
            transform.localPosition = VectorExtension.GetBezierCurvePoint(m_StartPosition, m_OffsetPosition, m_FinishPosition, t / duration);
            yield return null;
        }
        // The loop ends before progress reaches 1, so the exact finish is set here before the
        // callback.
        transform.localPosition = m_FinishPosition;
        onFinished?.Invoke(this);
    }
}
