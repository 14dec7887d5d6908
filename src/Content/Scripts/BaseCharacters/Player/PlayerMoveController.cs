/*
 * Moves the player's rigidbody from the input controller's vector whenever Move is called. The
 * state set with SetState picks the branch: Idle only stops the body, while Move ticks input,
 * applies velocity and turns.
 */
using UnityEngine;

namespace Content.Scripts.BaseCharacters.Player
{
    public enum MoveControllerState
    {
        Move,
        Idle
    }

    /// <summary>
    /// Applies InputPlayerController's movement vector to the player's rigidbody each frame and turns the
    /// player toward it while the joystick is held; Idle stops the player.
    /// </summary>
    public class PlayerMoveController
    {
        private readonly Rigidbody m_rigidbody;
        private readonly InputPlayerController m_inputController;
        private readonly float m_rotationSpeed;
        private MoveControllerState m_state;

        public bool IsNotInputting { get; set; }

        public PlayerMoveController(Rigidbody rigidbody, InputPlayerController inputController, float rotationSpeed)
        {
            m_rigidbody = rigidbody;
            m_inputController = inputController;
            m_rotationSpeed = rotationSpeed;
        }

        public void SetState(MoveControllerState state)
        {
            m_state = state;
        }

        public void Move()
        {
            if (m_state == MoveControllerState.Idle)
            {
                // Idle zeroes all three axes, including y, and skips the input tick entirely.
                m_rigidbody.velocity = Vector3.zero;
                return;
            }

            var movingTransform = m_rigidbody.transform;
            m_inputController.Tick(movingTransform);
            var movement = m_inputController.MovementVector;
            // The current y velocity is kept, so gravity and falling are not overwritten by input.
            m_rigidbody.velocity = new Vector3(movement.x, m_rigidbody.velocity.y, movement.z);

            // Skipping a zero vector avoids LookRotation with no direction. IsNotInputting keeps
            // the motion but freezes the facing.
            if (IsNotInputting || movement == Vector3.zero)
                return;

            // The turn is capped in degrees per second; for example, a speed of 720 with a 0.02 s
            // frame turns at most 14.4° per call.
            movingTransform.rotation = Quaternion.RotateTowards(movingTransform.rotation,
                Quaternion.LookRotation(movement), m_rotationSpeed * Time.deltaTime);
        }
    }
}
