/*
 * Animates a loading slider toward each new progress target, can mirror it as percent text, and
 * picks branding per platform. Each ChangeProgress restarts one coroutine that blends from the
 * previous target to the new one over 1/m_speed seconds; EndProgress and DeInitialize stop it
 * where it is.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Raldetra.Modules.Core.Loading
{
    public class LoadingScreenController : MonoBehaviour
    {
        [SerializeField] private Slider m_progressBar;

        [SerializeField] private bool m_usePercents;
        [SerializeField] private TMP_Text m_percent;

        [SerializeField] private float m_speed;

        [SerializeField] private Image m_gameIcon;
        [SerializeField] private Sprite m_androidIcon;
        [SerializeField] private Sprite m_iosIcon;

        [SerializeField] private GameObject m_dratenexLogo;
        [SerializeField] private GameObject m_gameNameText;

        private Coroutine m_stateUpdateCoroutine;

        private float m_percentValue;
        private float m_oldValue;
        private float m_progress;

        /// <summary>
        /// This is false before the first animation and again right after each ChangeProgress. It
        /// turns true once the current blend reaches its target.
        /// </summary>
        public bool IsProgressFilled => m_percentValue >= 1f;

        public void Initialize(bool showDratenexLogo)
        {
            m_dratenexLogo.SetActive(showDratenexLogo);
            m_gameNameText.SetActive(!showDratenexLogo);
            // Only the iPhone player gets the iOS sprite; every other platform, the editor
            // included, gets the Android one.
            m_gameIcon.sprite = Application.platform == RuntimePlatform.IPhonePlayer ? m_iosIcon : m_androidIcon;
        }

        public void DeInitialize()
        {
            StopUpdateCoroutine();
        }

        public void SetBackgroundCamera(Camera backgroundCamera)
        {
            // This needs a Canvas on this same GameObject.
            GetComponent<Canvas>().worldCamera = backgroundCamera;
        }

        public void ChangeProgress(float percent)
        {
            StopUpdateCoroutine();

            // The blend starts from the previous target, not from the value shown. Going 0.3 then
            // 0.8 animates from 0.3 to 0.8 even if the earlier blend was cut short.
            m_oldValue = m_progress;
            m_progress = percent;
            m_percentValue = 0f;

            m_stateUpdateCoroutine = StartCoroutine(StateUpdateCoroutine());
        }

        public void EndProgress()
        {
            StopUpdateCoroutine();
        }

        private IEnumerator StateUpdateCoroutine()
        {
            while (m_percentValue < 1f)
            {
                // With m_speed 2, the blend reaches 1 after 0.5 seconds, and halfway from 0.3 to
                // 0.8 it shows 0.55. A zero speed never finishes.
                m_percentValue += m_speed * Time.deltaTime;
                m_percentValue = Mathf.Clamp(m_percentValue, 0f, 1f);

                m_progressBar.value = Mathf.Lerp(m_oldValue, m_progress, m_percentValue);

                if (m_usePercents)
                {
                    // The value is not rounded before formatting.
                    m_percent.text = $"{m_progressBar.value * 100}%";
                }

                yield return null;
            }
        }

        private void StopUpdateCoroutine()
        {
            if (m_stateUpdateCoroutine != null)
            {
                StopCoroutine(m_stateUpdateCoroutine);

                m_stateUpdateCoroutine = null;
            }
        }
    }
}
