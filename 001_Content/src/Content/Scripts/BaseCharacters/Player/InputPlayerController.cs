using Content.Configs;
using Content.Scripts.BaseCharacters.Interfaces;
using DG.Tweening;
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
        private float accelerationTimer;

        private float currentTimer = 0;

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

        public void DeInit()
        {
            SetInputState(JoystickState.NoTouch);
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
            var playerVectorDirection = movingTransform.forward;
            if (m_joystickMovement.State != JoystickState.NoTouch && m_joystickMovement.MagnetOffset > 0)
            {
                if (currentTimer < m_config.Delay)
                    currentTimer += Time.deltaTime;
                else
                {
                    var speed = GetSpeed(m_joystickMovement.MagnetOffset);
                    var groundAngle = GetGroundAngle(movingTransform) +45;
                    var tempUpVector = GetUpVector();
                    var joystickVector = m_joystickMovement.JoystickMoveDirNormalized;
                    var characterVectorRightDirection = directedWall.position - movingTransform.position;
                    var characterVectorRightProjection = Vector3.Cross(tempUpVector, characterVectorRightDirection).normalized;
                    var cameraVectorProjection =  Vector3.Cross(tempUpVector, m_camera.transform.forward).normalized;
                    var joystickVectorProj = joystickVector.x * characterVectorRightProjection +
                                                    joystickVector.y * cameraVectorProjection;
                    playerVectorDirection = Quaternion.AngleAxis(groundAngle, tempUpVector) * joystickVectorProj;
                    accelerationTimer = speed;
                }
            }
            else
            {
                currentTimer = 0;
                var speed = Mathf.Lerp(0, m_config.BaseSpeed, accelerationTimer);
                accelerationTimer -= Time.deltaTime * m_config.Breaking;
                playerVectorDirection = playerVectorDirection * speed;
            }

            MovementVector = playerVectorDirection;
        }

        private float GetSpeed(float inputOffset)
        {
            var speed = Mathf.Lerp
            (m_config.BaseSpeed,
                m_config.MaxSpeed,
                (inputOffset - m_config.SpeedAccumulationOffset) /
                (1 - m_config.DirectionAccumulationOffset - m_config.SpeedAccumulationOffset));
            speed = Mathf.Max(speed, m_config.BaseSpeed);
            speed = Mathf.Min(speed, m_config.MaxSpeed);
            return speed;
        }
    }
}
