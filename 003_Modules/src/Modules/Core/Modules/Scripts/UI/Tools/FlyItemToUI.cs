using System;
using System.Collections;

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
        if (m_ShowAppearanceAnimationCoroutine != null) StopCoroutine(m_ShowAppearanceAnimationCoroutine);
        m_ShowAppearanceAnimationCoroutine = StartCoroutine(ShowAppearanceAnimationCoroutine(delay, duration));
    }

    private IEnumerator ShowAppearanceAnimationCoroutine(float delay, float duration)
    {
        yield break;
    }

    public void ShowFlyAnimation(Camera gameCamera, Vector3 finishPosition, Vector4 flyOffsetPositions, float delay,
        float duration, Action<FlyItemToUI> onFinished)
    {
        if (m_ShowFlyAnimationCoroutine != null) StopCoroutine(m_ShowFlyAnimationCoroutine);
        m_FinishPosition = finishPosition;
        m_ShowFlyAnimationCoroutine = StartCoroutine(ShowFlyAnimationCoroutine(gameCamera, finishPosition, flyOffsetPositions, delay, duration,
            onFinished));
    }

    private IEnumerator ShowFlyAnimationCoroutine(Camera gameCamera, Vector3 finishPosition,
        Vector4 flyOffsetPositions, float delay, float duration,
        Action<FlyItemToUI> onFinished)
    {
        yield break;
    }
}
