/*
 * Controls a splash animation whose visibility is the animator's enabled state. Initialize hides
 * it, and the coroutine enables it and then waits m_screenTime seconds.
 */
using System.Collections;
using UnityEngine;

namespace Raldetra.Modules.Core.Loading
{
    public class SplashScreenController : MonoBehaviour
    {
        public bool IsShow => m_animator.enabled;

        [SerializeField] private float m_screenTime;
        [SerializeField] private Animator m_animator;

        private Coroutine m_showScreensCoroutine;

        public void Initialize()
        {
            m_animator.enabled = false;
        }

        public void DeInitialize()
        {
            // Stops the coroutine only if one was stored; the animator is left as it is.
            if (m_showScreensCoroutine != null)
            {
                StopCoroutine(m_showScreensCoroutine);
            }
        }

        private IEnumerator ShowScreensCoroutine()
        {
            m_animator.enabled = true;
        
            yield return new WaitForSeconds(m_screenTime);
        }
    }
}
