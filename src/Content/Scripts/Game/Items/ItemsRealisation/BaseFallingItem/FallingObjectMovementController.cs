/*
 * Tips a physics item with joystick input. At wake-up the rigidbody's centre of mass is shifted
 * along x. Only input toward that side sets the multipliers that every physics step turns into a
 * force. Other input can play a rotation shake on a view transform instead. Deactivate zeroes the
 * multipliers, so the pushing stops.
 */
using DG.Tweening;
using UnityEngine;

namespace Content.Scripts.Game.Items.ItemsRealisation.BaseFallingItem
{
    public class FallingObjectMovementController : Base.BaseItemMovementController
    {
        [SerializeField] private Rigidbody m_rigidbody;
        [SerializeField] private float m_forceCoefficient;
        [SerializeField] private float m_comOffset;

        [SerializeField] private bool m_wrongDirectionShake;
        [SerializeField] private Transform m_viewToShake;
        [SerializeField] private float m_wrongDirectionOffset;
        [SerializeField] private float m_minAxisValue;
        [SerializeField] private Vector3 m_shakeForce;
        [SerializeField] private float m_shakeDuration;
        [SerializeField] private Ease m_shakeEasing;
        
        private Vector3 m_inputDirection;
        private float m_xAxisMultiplier;
        private float m_zAxisMultiplier;
        private bool m_isShakeApplied;


        private protected virtual void Awake()
        {
            ChangeCenterOfMass();
        }
        
        private protected virtual void ChangeCenterOfMass()
        {
            // Only the x component moves. A negative offset makes Left the accepted direction, and
            // a zero or positive offset makes it Right.
            m_rigidbody.centerOfMass = new Vector3(m_rigidbody.centerOfMass.x + m_comOffset,
                m_rigidbody.centerOfMass.y, m_rigidbody.centerOfMass.z);
        }

        public override void Tick(Transform movingTransform)
        {
            m_inputDirection = new Vector3(JoystickMovement.x, 0f, JoystickMovement.y);
            // Input below the threshold returns early and leaves the last multipliers in place, so
            // any earlier push goes on.
            if (m_inputDirection.magnitude < m_minAxisValue)
                return;
            DetectWrongDirection(ReturnDirection(m_inputDirection));
        }

        public override void Deactivate()
        {
            base.Deactivate();
            m_xAxisMultiplier = 0f;
            m_zAxisMultiplier = 0f;
        }

        private protected virtual void FixedUpdate()
        {
            // With x input 0.8 and coefficient 10, each physics step adds a force of (8, 0, 0).
            Push(new Vector3(m_xAxisMultiplier * m_forceCoefficient, 0, m_zAxisMultiplier * m_forceCoefficient));
        }
        
        private protected virtual void Push(Vector3 force)
        {
            m_rigidbody.AddForce(force);
        }

        private Direction ReturnDirection(Vector3 vector)
        {
            // The checks run in the order Right, Up, Left, Down, and each needs the two components
            // to differ by more than the threshold. For example, (0.5, 0.45) with threshold 0.1
            // fails every check and ends as Down.
            if (vector.x > 0 && DeltaExceeds(vector.x, vector.z, m_minAxisValue))
                return Direction.Right;
            if (vector.z > 0 && DeltaExceeds(vector.z, vector.x, m_minAxisValue))
                return Direction.Up;
            if (vector.x < 0 && DeltaExceeds(vector.x, vector.z, m_minAxisValue))
                return Direction.Left;
            if (vector.z < 0 && DeltaExceeds(vector.z, vector.x, m_minAxisValue))
                return Direction.Down;
            return Direction.Down;
        }

        private bool DeltaExceeds(float a, float b, float delta)
        {
            return Mathf.Abs(a - b) > delta;
        }

        private void DetectWrongDirection(Direction direction)
        {
            // Matching input keeps only the x axis. Any other direction leaves the multipliers as
            // they were.
            if (direction == (m_comOffset < 0 ? Direction.Left : Direction.Right))
            {
                m_xAxisMultiplier = m_inputDirection.x;
                m_zAxisMultiplier = 0f;
            }
            else if (m_wrongDirectionShake)
            {
                ShakeView();
            }
        }

        private void ShakeView()
        {
            // The flag allows one shake at a time, and the tween's completion callback clears it.
            if (m_isShakeApplied)
                return;
            m_isShakeApplied = true;
            m_viewToShake.DOShakeRotation(m_shakeDuration, m_shakeForce).SetEase(m_shakeEasing)
                .OnComplete(() => m_isShakeApplied = false);
        }
    }
}
