using System.Collections;
using UnityEngine;

namespace Raldetra.ResultScreen.UI
{
    public class UIStarElement : ViewElement
    {
        [SerializeField] private Animator m_starAnimator;
        
        private Coroutine m_showCoroutine;

        private static readonly int s_animatorParameterShow = Animator.StringToHash(nameof(Show));
        private static readonly int s_animatorParameterHideForce = Animator.StringToHash(nameof(HideForce));
        private static readonly int s_animatorParameterShowForce = Animator.StringToHash(nameof(ShowForce));
        
        private void Awake()
        {
        }

        /// <summary>
        ///Force call to hide star
        /// </summary>
        public void HideForce()
        {
        }

        public void Show(float delay)
        {
        }

        private IEnumerator ShowCoroutine(float delay)
        {
            yield break;
        }

        public void ShowForce()
        {
        }
    }
}
