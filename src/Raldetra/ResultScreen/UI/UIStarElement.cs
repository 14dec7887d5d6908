/*
 * Drives a star view element's Animator through three triggers and starts hidden on Awake. Show
 * fires its trigger after a delay through a coroutine, and HideForce stops any pending delayed
 * show before it fires the hide trigger.
 */
using System.Collections;
using UnityEngine;

namespace Raldetra.ResultScreen.UI
{
    public class UIStarElement : ViewElement
    {
        [SerializeField] private Animator m_starAnimator;
        
        private Coroutine m_showCoroutine;

        /// <summary>
        /// The hashes come from the method names, so the Animator parameters must be named Show,
        /// HideForce and ShowForce.
        /// </summary>
        private static readonly int s_animatorParameterShow = Animator.StringToHash(nameof(Show));
        private static readonly int s_animatorParameterHideForce = Animator.StringToHash(nameof(HideForce));
        private static readonly int s_animatorParameterShowForce = Animator.StringToHash(nameof(ShowForce));
        
        private void Awake()
        {
            HideForce();
        }

        /// <summary>
        ///Force call to hide star
        /// </summary>
        public void HideForce()
        {
            if (m_showCoroutine != null)
                StopCoroutine(m_showCoroutine);
            m_starAnimator.SetTrigger(s_animatorParameterHideForce);
        }

        public void Show(float delay)
        {
            m_showCoroutine = StartCoroutine(ShowCoroutine(delay));
        }

        private IEnumerator ShowCoroutine(float delay)
        {
            yield return new WaitForSeconds(delay);
            m_starAnimator.SetTrigger(s_animatorParameterShow);
            // Clearing the handle once the trigger has fired leaves HideForce nothing to stop.
            m_showCoroutine = null;
        }

        public void ShowForce()
        {
            m_starAnimator.SetTrigger(s_animatorParameterShowForce);
        }
    }
}
