/*
 * Shows marks over an enemy in response to its seeking and movement events. Close range or
 * detection switches to the exclamation mark. A shot starts a delayed hide of the current mark. A
 * fan-count change shows the exclamation mark, and a count of zero also punches the scale.
 * Handlers are hooked in Awake and unhooked in OnDestroy.
 */
using UnityEngine;

using DG.Tweening;

using MoreMountains.NiceVibrations;

namespace Content.Scripts.BaseCharacters.Enemy
{
    public partial class EnemySignsController : MonoBehaviour
    {
        [SerializeField] private PointsPlayerController m_characterMovementController;
        [SerializeField] private SeekingController m_seekingController;

        [SerializeField] private GameObject m_questionMark;
        [SerializeField] private GameObject m_exclamationMark;
        private GameObject m_currentSign;

        private void Awake()
        {
            // Hooked in Awake so the marks react even to events raised during other components'
            // Start.
            m_seekingController.PlayerInCloseRange += PlayerInCloseRange;
            m_seekingController.PlayerDetected += OnPlayerDetected;
            m_seekingController.Fire += OnFire;
            m_characterMovementController.FanCountChanged += OnFanCountChanged;
        }

        private void PlayerInCloseRange(bool close)
        {
            // Only the true case acts; leaving close range leaves the current mark as it is.
            if (close)
                EnableExclamationMark();
        }

        private void OnFire()
        {
            // Hides the current mark after a one-second delay.
            DisableCurrentMark();
        }

        private void OnPlayerDetected(bool detected)
        {
            if (detected)
                EnableExclamationMark();
        }

        private void OnFanCountChanged(int count)
        {
            m_exclamationMark.SetActive(true);
            switch (count)
            {
                // The punch strength equals the current scale, so a scale of 1 briefly swings
                // toward 2, with 10 vibrations over 0.3 s.
                case 0: transform.DOPunchScale(transform.localScale, 0.3f, 10);
                    break;
            }
        }

        private void EnableQuestionMark()
        {
            m_questionMark.SetActive(true);
            m_exclamationMark.SetActive(false);
            // Records which mark is showing so the delayed hide knows what to turn off.
            m_currentSign = m_questionMark;
        }

        private void EnableExclamationMark()
        {
            m_questionMark.SetActive(false);
            m_exclamationMark.SetActive(true);
            m_currentSign = m_exclamationMark;
        }

        private void DisableCurrentMark()
        {
            StartCoroutine(DisableAfterDelay(1.0f));
        }

        private void OnDestroy()
        {
            // Unhooked so controllers living longer than this object stop calling into it.
            m_seekingController.PlayerInCloseRange -= PlayerInCloseRange;
            m_seekingController.PlayerDetected -= OnPlayerDetected;
            m_seekingController.Fire -= OnFire;
            m_characterMovementController.FanCountChanged -= OnFanCountChanged;
        }
    }
}
