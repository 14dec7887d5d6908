/*
 * Turns joystick input into a per-frame movement vector for the player, relative to the main
 * camera. Init subscribes to FingerDown and FingerUp signals and broadcasts joystick state changes
 * through the SignalBus. DeInit, OnCharacterDeath and DisableInput broadcast NoTouch and remove
 * those handlers. Tick starts from the inherited TransporterLineOffset and, while input is active,
 * adds the joystick direction mapped onto the camera's ground plane, scaled by a speed that can
 * ramp up with touch time. Other code reads the result from MovementVector.
 */
using Content.Configs;
using Content.Scripts.BaseCharacters.Interfaces;
using Content.Scripts.Signals;
using Interfaces;
using UnityEngine;
using Zenject;

namespace Content.Scripts.BaseCharacters.Player
{
    [RequireComponent(typeof(Rigidbody))]
    public class InputPlayerController : CharacterMovementController, ICharacterController
    {
        [Inject] private PlayerMovementConfig m_config;
        [Inject] private IJoystickMovement m_joystickMovement;
        [Inject] private SignalBus m_signalBus;
        private Camera m_camera;
        private bool m_isInputDisabled;

        private float currentTimer = 0;

        public Vector3 MovementVector { get; private set; }
        /// <summary>
        /// Input counts only while not disabled and the joystick reports Enabled. Nothing in this
        /// class clears m_isInputDisabled once DisableInput sets it.
        /// </summary>
        public bool IsPlayerInputting => !m_isInputDisabled && m_joystickMovement.State == JoystickState.Enabled;

        public override void Awake()
        {
            base.Awake();
            m_camera = Camera.main;
        }

        public void Init()
        {
            SetInputState(JoystickState.NoTouch);
            m_signalBus.Subscribe<FingerDown>(OnStartTouching);
            m_signalBus.Subscribe<FingerUp>(OnStopTouching);
        }

        private void SetInputState(JoystickState state)
        {
            m_signalBus.Fire(new JoystickStateChanged{state = state});
        }

        private void OnStartTouching()
        {
            SetInputState(JoystickState.Enabled);
        }

        private void OnStopTouching()
        {
            SetInputState(JoystickState.NoTouch);
        }

        public void DisableInput()
        {
            m_isInputDisabled = true;
            // Disabling also runs the death path, so the joystick goes to NoTouch and the touch
            // handlers are removed.
            OnCharacterDeath();
        }

        public void DeInit()
        {
            SetInputState(JoystickState.NoTouch);
            // TryUnsubscribe tolerates handlers that are already gone, so DeInit after
            // OnCharacterDeath does not throw.
            m_signalBus.TryUnsubscribe<FingerDown>(OnStartTouching);
            m_signalBus.TryUnsubscribe<FingerUp>(OnStopTouching);
        }

        public void OnCharacterDeath()
        {
            SetInputState(JoystickState.NoTouch);
            m_signalBus.TryUnsubscribe<FingerDown>(OnStartTouching);
            m_signalBus.TryUnsubscribe<FingerUp>(OnStopTouching);
        }

        public override void Tick(Transform movingTransform)
        {
            // The conveyor offset is always part of the result, even with no input.
            var playerVectorDirection = TransporterLineOffset;
            if (IsPlayerInputting && m_joystickMovement.MagnetOffset > 0)
            {
                // The timer grows only across consecutive input frames and is reset to zero
                // otherwise, so acceleration starts over on each new touch.
                currentTimer += Time.deltaTime;
                var speed = GetSpeed(currentTimer);
                var tempUpVector = Vector3.up;
                var joystickVector = m_joystickMovement.JoystickMoveDirNormalized;
                // Both crosses with world up flatten the camera axes onto the horizontal plane.
                // For a camera facing +z tilted 45° down, right becomes (1,0,0) and forward
                // (0,0,1). A camera looking straight down gives a zero vector here, and so no
                // joystick movement.
                var cameraVectorRightProjection = Vector3.Cross(tempUpVector, m_camera.transform.forward).normalized;
                var cameraVectorForwardProjection = Vector3.Cross(cameraVectorRightProjection, tempUpVector).normalized;
                var joystickVectorProj = joystickVector.x * cameraVectorRightProjection +
                                                joystickVector.y * cameraVectorForwardProjection;
                playerVectorDirection += joystickVectorProj * speed;
            }
            else
            {
                currentTimer = 0;
            }

            MovementVector = playerVectorDirection;
        }

        private float GetSpeed(float touchTime)
        {
            if (m_config.IsNeedAcceleration == false)
                return m_config.MovingSpeed;
            // Lerp clamps its factor to 0..1. With MinSpeed 2, MovingSpeed 6 and AccelerationTime
            // 1, a 0.5 s touch gives 4, and from 1 s on it stays 6.
            return Mathf.Lerp(m_config.MinSpeed, m_config.MovingSpeed, touchTime / m_config.AccelerationTime);
        }
    }
}
