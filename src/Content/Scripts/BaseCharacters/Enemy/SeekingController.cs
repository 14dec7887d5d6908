/*
 * Decides each frame whether an enemy has noticed the player and when it fires. Init reads
 * difficulty values, finds the player under the parent LevelInfo and creates two reactive flags,
 * one for close range and one for detected. Their handlers raise events, recolor the field of view
 * and send a PlayerDetectedState signal. Tick runs CheckPlayer, CheckCloseDistance, the reload
 * countdown and then PlayerInZone, which updates those flags from what the field of view sees.
 * Init must run before Tick, because the flags are created there.
 */
using System;
using Content.Scripts.BaseCharacters.Interfaces;
using Content.Scripts.BaseCharacters.Player;
using Content.Scripts.Extensions;
using Content.Scripts.Signals;
using Raldetra.Content.Utils;
using Raldetra.GameCore.Model;
using MoreMountains.NiceVibrations;
using Modules.Core.Modules.Scripts.Audio;
using UniRx;
using Raldetra.GameCore.Gameplay;
using UnityEngine;
using Zenject;

namespace Content.Scripts.BaseCharacters.Enemy
{
    public class SeekingController : MonoBehaviour, ICharacterController
    {
        /// <summary>
        /// Supplies FindVisibleTargets and the cone color, and is given the player transform in
        /// Init.
        /// </summary>
        [SerializeField]
        private FieldOfViewController m_fieldOfViewController;
        
        /// <summary>
        /// Seconds a flagged player must stay visible, outside close range and with no reload
        /// running, before m_playerDetected turns true; Init overwrites it with difficulty values.
        /// </summary>
        [Header("Player detection timer (seconds)")]
        [SerializeField] 
        private float m_detectTimer = 5.0f;
        
        /// <summary>
        /// Seconds after each Fire, or after the player exits an item, before another shot or any
        /// detection build-up.
        /// </summary>
        [SerializeField] 
        private float m_reloadTimer = 5.0f;
        
        [SerializeField] 
        private bool m_isDrawCloseDistance;
        
        /// <summary>
        /// Recomputed every Tick from m_defaultCloseDistance, so any edit made here at runtime is
        /// lost on the next frame.
        /// </summary>
        [Header("Player close time detection")]
        [SerializeField] 
        private float m_closeDistance = 15.0f;
        
        /// <summary>
        /// Grace period in seconds before the close-range flag clears once the player leaves the
        /// radius or loses the flag.
        /// </summary>
        [SerializeField]
        private float m_closeDistanceTimer;

        [SerializeField] 
        private Material m_whiteMat;
        
        [SerializeField]
        private Material m_redMat;

        private float m_currentDetectTimer;
        private float m_currentReloadTimer;
        private float m_currentCloseDistanceTimer;
        private PlayerController m_characterController;

        /// <summary>
        /// Base radius kept so the boost in CheckCloseDistance scales from a fixed value and does
        /// not compound frame after frame.
        /// </summary>
        private float m_defaultCloseDistance;

        private Transform m_playerTransform;

        private bool m_reloading;
        private bool m_isDetected;

        private ReactiveProperty<bool> m_playerAtCloseRange;
        private ReactiveProperty<bool> m_playerDetected;

        [Inject] private SignalBus m_signalBus;
        [Inject] private CustomGameConfig m_customGameConfig;
        [Inject] private IAudioManager m_audioManager;
        
        /// <summary>
        /// Each event starts with an empty delegate, so invoking it works even with no subscribers.
        /// </summary>
        public event Action<bool> PlayerInCloseRange = delegate { };
        public event Action<bool> PlayerDetected = delegate { };
        public event Action Fire = delegate { };

        public bool Focusing => m_playerAtCloseRange.Value || m_playerDetected.Value;
        /// <summary>
        /// True while a detection count is partway built up; it drops to zero when detection fires
        /// or state is reset.
        /// </summary>
        public bool Spotting => m_currentDetectTimer > 0f;

        /// <summary>
        /// Paired with the unsubscribes in OnDestroy.
        /// </summary>
        private void Awake()
        {
            m_signalBus.Subscribe<PlayerExitItem>(OnPlayerExitItem);
            m_signalBus.Subscribe<PlayerEnterItem>(OnPlayerEnterItem);
        }

        /// <summary>
        /// Default reads its values from config, and Easy, Medium and Hard use fixed presets. Hard,
        /// for example, gives a 2 s detect time, a 2 s reload, a radius of 20 and a 1.75 s grace
        /// period; any other value keeps the serialized fields.
        /// </summary>
        void SetupDifficulty()
        {
            switch (m_customGameConfig.LevelDifficulty)
            {
                case DifficultyEnum.Default:
                    var data = m_customGameConfig.EnemyDifficultyData;
                    SetupDifficultyDebug(data.DetectTimer, data.ReloadTimer, data.CloseDistance, data.CloseDistanceTimer);
                    break;
                case DifficultyEnum.Easy:
                    SetupDifficultyDebug(6f,4f, 14, 3f);
                    break;
                case DifficultyEnum.Medium:
                    SetupDifficultyDebug(4f, 3f, 16.5f, 2.5f);
                    break;
                case DifficultyEnum.Hard:
                    SetupDifficultyDebug(2f, 2f, 20, 1.75f);
                    break;
                default:
                    break;
            }
        }

        public void SetupDifficultyDebug(float detectTimer, float reloadTimer, float closeDistance, float closeDistanceTimer)
        {
            m_detectTimer = detectTimer;
            m_reloadTimer = reloadTimer;
            // The default radius is reset too, or a later boost would scale from the old base.
            m_defaultCloseDistance = m_closeDistance = closeDistance;
            m_closeDistanceTimer = closeDistanceTimer;
        }

        /// <summary>
        /// Acts only if the first PlayerController found is the tracked one. It clears both flags,
        /// then starts a reload with every timer zeroed, so no shot comes until a full reload
        /// passes.
        /// </summary>
        private void OnPlayerExitItem(PlayerExitItem obj)
        {
            if (FindObjectOfType<PlayerController>() is { } controller)
            {
                if (m_characterController == controller)
                {
                    m_playerAtCloseRange.Value = false;
                    m_playerDetected.Value = false;
                    m_reloading = true;

                    m_currentReloadTimer = 0f;
                    m_currentCloseDistanceTimer = 0f;
                    m_currentDetectTimer = 0f;
                }
            }
        }

        /// <summary>
        /// Re-attaches a player only when none is tracked, for example after OnCharacterDeath
        /// cleared it.
        /// </summary>
        private void OnPlayerEnterItem(PlayerEnterItem obj)
        {
            if (FindObjectOfType<PlayerController>() is { } controller)
            {
                if (m_characterController == null)
                {
                    m_playerAtCloseRange = new ReactiveProperty<bool>();
                    m_playerDetected = new ReactiveProperty<bool>();

                    m_characterController = controller;
                }
            }
        }

        public void Init()
        {
            SetupDifficulty();
            
            // SetupDifficulty has run by this point, so the base radius is the difficulty value.
            m_defaultCloseDistance = m_closeDistance;
            m_playerAtCloseRange = new ReactiveProperty<bool>();
            m_playerDetected = new ReactiveProperty<bool>();
            // Needs a LevelInfo ancestor that has a PlayerController below it.
            m_characterController = GetComponentInParent<LevelInfo>().GetComponentInChildren<PlayerController>();
            m_playerTransform = m_characterController.transform;
            m_fieldOfViewController.Initialize(m_playerTransform);

            // A UniRx ReactiveProperty pushes its current value to each new subscriber, so both
            // handlers run once with false here.
            m_playerAtCloseRange.Subscribe(OnSeekingStateChanged);
            m_playerDetected.Subscribe(OnPlayerDetectedStateChanged);
        }

        public void DeInit()
        {
            m_fieldOfViewController.Deinitialize();
        }

        private void OnSeekingStateChanged(bool value)
        {
            PlayerInCloseRange?.Invoke(value);
        }

        /// <summary>
        /// The sound plays only on gaining detection; color, signal and event follow every change.
        /// </summary>
        private void OnPlayerDetectedStateChanged(bool value)
        {
            if (value)
            {
                m_audioManager.PlaySound("PlayerDetected");
            }
            
            m_fieldOfViewController.ChangeColor(value ? m_redMat : m_whiteMat);
            m_signalBus.Fire(new PlayerDetectedState { IsDetected = value });
            PlayerDetected?.Invoke(value);
        }

        /// <summary>
        /// The flags are set to false while their subscribers still exist, so listeners hear the
        /// reset before the references drop. After this, Tick skips PlayerInZone.
        /// </summary>
        public void OnCharacterDeath()
        {
            m_playerAtCloseRange.Value = false;
            m_playerDetected.Value = false;
            
            m_characterController = null;
            m_playerAtCloseRange = null;
            m_playerDetected = null;
            
            m_playerTransform = null;
        }

        public void Tick()
        {
            IsPlayerWithinRange();
        }

        /// <summary>
        /// Counts up by deltaTime and ends the frame after reaching m_reloadTimer; a 2 s reload at
        /// 60 fps ends after about 121 frames.
        /// </summary>
        private void Reload()
        {
            if (m_currentReloadTimer < m_reloadTimer)
                m_currentReloadTimer += Time.deltaTime;
            else
            {
                m_reloading = false;
                m_currentReloadTimer = 0f;
            }
        }

        /// <summary>
        /// The flag and radius are refreshed before PlayerInZone reads them in the same frame.
        /// </summary>
        private void IsPlayerWithinRange()
        {
            CheckPlayer();
            CheckCloseDistance();

            if (m_reloading) Reload();

            if (m_characterController != null) PlayerInZone();
        }

        private void CheckPlayer()
        {
            var notNull = m_characterController != null;

            // m_isDetected is true only while a player is tracked and ReconnaissanceLevels.All is
            // set.
            var level = notNull && m_characterController.PlayerModel.ReconnaissanceLevels.All;

            m_isDetected = notNull && level;
        }

        private void CheckCloseDistance()
        {
            if (m_characterController == null) return;

            if (m_characterController.PlayerModel.RecognitionDistanceBoost)
            {
                // Under the boost, a 16.5 radius becomes 24.75.
                m_closeDistance = m_defaultCloseDistance * 1.5f;
            }
            else
            {
                m_closeDistance = m_defaultCloseDistance;
            }
        }

        private void PlayerInZone()
        {
            if (m_fieldOfViewController != null)
            {
                // With no visible target, nothing changes, and every timer here pauses.
                if (m_fieldOfViewController.FindVisibleTargets(out var target))
                {
                    float distance = Vector3.Distance(transform.position, target.position);

                    if (distance <= m_closeDistance && m_isDetected)
                    {
                        // Being inside the radius keeps resetting the grace timer.
                        m_currentCloseDistanceTimer = 0f;

                        if (m_playerAtCloseRange != null && !m_playerAtCloseRange.Value)
                            m_playerAtCloseRange.Value = true;

                        Debug.Log("Player in close distance");
                    }
                    else
                    {
                        m_currentCloseDistanceTimer += Time.deltaTime;

                        // On Medium, the flag clears once more than 2.5 s of seconds counted since
                        // the player was last inside the radius while flagged have built up.
                        if ((m_playerAtCloseRange != null && m_playerAtCloseRange.Value) && m_currentCloseDistanceTimer > m_closeDistanceTimer)
                        {
                            m_playerAtCloseRange.Value = false;

                            m_currentCloseDistanceTimer = 0f;

                            Debug.Log("Player outside close distance");
                        }
                    }

                    // An alarmed enemy fires at the player in sight, then reloads before the next shot.
                    if (!m_reloading && Focusing && m_isDetected)
                    {
                        m_reloading = true;
                        Fire?.Invoke();
                    }

                    // A reload freezes the detection count; it neither grows nor resets.
                    if (m_reloading) return;

                    // Close range already makes Focusing true, so no detection count is needed.
                    if (m_playerAtCloseRange != null && m_playerAtCloseRange.Value) return;

                    if (!m_isDetected)
                    {
                        // Losing the flag drops detection at once, but the partial count in
                        // m_currentDetectTimer stays.
                        if (m_playerDetected.Value)
                            m_playerDetected.Value = false;
                        return;
                    }

                    if (!m_playerDetected.Value)
                    {
                        m_currentDetectTimer += Time.deltaTime;

                        // On Easy, detection needs more than 6 s of uninterrupted sight counted
                        // here before the flag turns true.
                        if (m_currentDetectTimer > m_detectTimer)
                        {
                            m_playerDetected.Value = true;
                            m_currentDetectTimer = 0f;
                        }
                    }
                }
            }
        }

        private void OnDrawGizmos()
        {
            if (m_isDrawCloseDistance)
            {
                Gizmos.color = Color.red;
                // Draws the current radius, so a boost shows up in the gizmo.
                Gizmos.DrawWireSphere(transform.position, m_closeDistance);
            }
        }

        private void OnDestroy()
        {
            m_signalBus.Unsubscribe<PlayerExitItem>(OnPlayerExitItem);
            m_signalBus.Unsubscribe<PlayerEnterItem>(OnPlayerEnterItem);
        }
    }
}
