/*
 * Moves a joystick-driven item relative to the camera's yaw. It either sets a rigidbody velocity
 * or steers a NavMesh agent toward a point just ahead. Each tick first adds the summed push of
 * nearby transporter lines to the agent velocity. It then turns the transform toward the input at
 * a capped rate, with optional freezing of the x or y Euler angle. Lines are registered and
 * removed from outside the class. An optional ramp raises speed from a minimum toward the input
 * speed.
 */
using System.Collections.Generic;
using Interfaces;
using UnityEngine;
using UnityEngine.AI;
using Zenject;

namespace Content.Scripts.Game.Items.ItemsRealisation.BaseMovableItem
{
    public class MovableObjectMovementController : Base.BaseItemMovementController
    {
        [SerializeField] private bool m_isUseMovingSettings;
        [SerializeField] private float m_movingSpeed;
        [SerializeField] private float m_rotationSpeed;

        [SerializeField] private bool m_freezeX;
        [SerializeField] private bool m_freezeY;
        [SerializeField] [Space] private bool m_moveByTransporterLine;
        [SerializeField] [Header("Acceleration")] private bool m_isNeedAcceleration;
        [SerializeField] private float m_minSpeed;
        [SerializeField] private float m_accelerationTime;

        [Inject] private IJoystickMovement m_joystickMovement;
        private NavMeshAgent m_agent;
        private Rigidbody m_rigidbody;
        private Camera m_camera;

        private float accelerationTimer;
        private float currentTimer;

        private List<TransporterLineController> m_transporterLines;

        protected virtual void Awake()
        {
            m_transporterLines = new List<TransporterLineController>();
            m_agent = GetComponentInChildren<NavMeshAgent>();
            m_rigidbody = GetComponentInChildren<Rigidbody>();
            // The first camera in allCameras is the reference used to rotate the joystick
            // direction.
            m_camera = Camera.allCameras[0];
        }

        protected virtual void Start()
        {
        }

        public override void Tick(Transform movingTransform)
        {
            TryAddTransporterLineOffset();
            // Only the camera's y angle is used, so camera pitch and roll never tilt the target
            // rotation.
            Quaternion targetRot =
                Quaternion.LookRotation(
                    Quaternion.Euler(new Vector3(0, m_camera.transform.localRotation.eulerAngles.y, 0)) *
                    m_joystickMovement.GetMoveDirection(), Vector3.up);
            // No input gives a speed of 0, which also resets the acceleration timer inside
            // GetSpeed.
            float speed = m_joystickMovement.InputDirection().magnitude > 0f
                ? m_joystickMovement.GetMovementSpeed()
                : 0;
            if (m_isNeedAcceleration)
                speed = GetSpeed(speed);
            // Each tick turns the item by at most rotationSpeed times fixedDeltaTime degrees; 360
            // at a 0.02 s step gives 7.2 degrees.
            Vector3 moveDirection = Quaternion.RotateTowards(
                movingTransform.localRotation,
                targetRot,
                m_rotationSpeed * Time.fixedDeltaTime).eulerAngles;

            if (m_isUseMovingSettings)
            {
                // The velocity follows the current forward rather than the target, so the item
                // curves while it turns.
                m_rigidbody.velocity = movingTransform.forward * m_movingSpeed * speed;
                movingTransform.localRotation = Quaternion.Euler(new Vector3(
                    m_freezeX ? movingTransform.localEulerAngles.x : moveDirection.x,
                    m_freezeY ? movingTransform.localEulerAngles.y : moveDirection.y,
                    moveDirection.z));
            }
            else
            {
                // The target point is one fixed step ahead along the current forward at the chosen
                // speed.
                Vector3 tempPos = movingTransform.forward * (speed * Time.fixedDeltaTime) + movingTransform.position;
                float speedMultiplyer;
                if (m_moveByTransporterLine)
                {
                    Vector3 transporterLinePos = GetTransporterLineMoveOffset();
                    // When a line pushes, the offset is scaled by the joystick movement speed,
                    // otherwise by 1, and the agent heads to the position plus the scaled offset.
                    speedMultiplyer = transporterLinePos.magnitude > 0 ? m_joystickMovement.GetMovementSpeed() : 1f;

                    Vector3 transporterLineTempPos =
                        transporterLinePos * (speedMultiplyer * Time.fixedDeltaTime) + movingTransform.position;
                    m_agent.destination = transporterLineTempPos;
                }
                else
                    m_agent.destination = tempPos;
                // On the agent path the agent speed is always the minimum speed, whatever the
                // input speed.
                m_agent.speed = m_minSpeed;

                movingTransform.localRotation = Quaternion.Euler(new Vector3(
                    m_freezeX ? movingTransform.localEulerAngles.x : moveDirection.x,
                    m_freezeY ? movingTransform.localEulerAngles.y : moveDirection.y,
                    moveDirection.z));
            }
        }

        private void TryAddTransporterLineOffset()
        {
            if (m_transporterLines.Count == 0)
                return;

            m_agent.velocity += GetTransporterLineMoveOffset();
        }

        public void AddTransporterLine(TransporterLineController transporterLine)
        {
            m_transporterLines.Add(transporterLine);
        }

        public void RemoveTransporterLine(TransporterLineController transporterLine)
        {
            m_transporterLines.Remove(transporterLine);
        }


        private Vector3 GetTransporterLineMoveOffset()
        {
            var offset = Vector3.zero;

            for (int i = 0; i < m_transporterLines.Count; i++)
            {
                if (m_transporterLines[i] == null || m_transporterLines[i].IsEnabled == false)
                    continue;

                var itemPosition = m_agent.transform.position;
                if (Vector3.Distance(itemPosition, m_transporterLines[i].transform.position) > 2.5f)
                    continue;

                var direction = m_transporterLines[i].VectorDirection;
                var linePosition = m_transporterLines[i].transform.position;
                // A line counts only when its position is at or behind the item along its
                // direction; for example, a positive x direction needs line x <= item x. The
                // pushes of all counted lines add up.
                if ((direction.x > 0 && linePosition.x <= itemPosition.x) ||
                    (direction.x < 0 && linePosition.x >= itemPosition.x) ||
                    (direction.z > 0 && linePosition.z <= itemPosition.z) ||
                    (direction.z < 0 && linePosition.z >= itemPosition.z))
                    offset += m_transporterLines[i].MoveSpeedVector;
            }

            return offset;
        }


        private float GetSpeed(float inputOffset)
        {
            // Zero or negative input resets the ramp, so the next movement starts again from the
            // minimum speed.
            if (inputOffset <= 0f)
            {
                currentTimer = 0f;
                return 0f;
            }

            currentTimer += Time.deltaTime;
            // Lerp clamps the fraction at 1. With minimum 1, input 5 and a time of 0.5 s, the
            // speed after 0.25 s is 3.
            return Mathf.Lerp(m_minSpeed, inputOffset, currentTimer / m_accelerationTime);
        }
    }
}
