/*
 * Base for movement driven by a NavMeshAgent on the same GameObject, with conveyor belt pushes
 * added. Belts are added and removed through AddTransporterLine and RemoveTransporterLine. Each
 * Tick sums the push of every enabled belt that is close enough and that the character stands
 * level with or past, and adds the sum to the agent's velocity. Subclasses that move without the
 * agent read the same sum from TransporterLineOffset.
 */
using System.Collections.Generic;
using Content.Scripts.BaseCharacters.Interfaces;
using UnityEngine;
using UnityEngine.AI;

namespace Content.Scripts.BaseCharacters
{
    public abstract class CharacterMovementController : MonoBehaviour, IMovementController
    {
        protected NavMeshAgent NavMesh;
        /// <summary>
        /// Set by subclasses through SetAnimationSpeed and only read here, via AnimationSpeed.
        /// </summary>
        private float m_animationSpeed;
        private List<TransporterLineController> m_transporterLines;

        public float AnimationSpeed => m_animationSpeed;

        // The belts' push on what stands on them, for a character that moves without its agent.
        protected Vector3 TransporterLineOffset => m_transporterLines == null ? Vector3.zero : GetTransporterLineMoveOffset();

        public virtual void Awake()
        {
            NavMesh = GetComponent<NavMeshAgent>();
        }

        protected void SetAnimationSpeed(float speed)
        {
            m_animationSpeed = speed;
        }

        public virtual void EnableAgent()
        {
            NavMesh.enabled = true;
        }

        public virtual void DisableAgent()
        {
            NavMesh.enabled = false;
        }

        public virtual void StopAgent()
        {
            // isStopped halts path following, and zeroing velocity also drops the speed the agent
            // still carries.
            NavMesh.isStopped = true;
            NavMesh.velocity = Vector3.zero;
        }

        private void TryAddTransporterLineOffset()
        {
            if (m_transporterLines == null || m_transporterLines.Count == 0)
                return;

            NavMesh.velocity += GetTransporterLineMoveOffset();
        }

        public void AddTransporterLine(TransporterLineController transporterLine)
        {
            // The list is created on first use, and a belt already present is ignored so its push
            // is counted once.
            m_transporterLines ??= new List<TransporterLineController>();

            if (m_transporterLines.Contains(transporterLine))
                return;

            m_transporterLines.Add(transporterLine);
        }

        public void RemoveTransporterLine(TransporterLineController transporterLine)
        {
            if (m_transporterLines == null || m_transporterLines.Contains(transporterLine) == false)
                return;
            
            m_transporterLines.Remove(transporterLine);
        }

        private Vector3 GetTransporterLineMoveOffset()
        {
            var offset = Vector3.zero;

            for (int i = 0; i < m_transporterLines.Count; i++)
            {
                if(m_transporterLines[i] == null || m_transporterLines[i].IsEnabled == false)
                    continue;

                var playerDistance =
                    Vector3.Distance(transform.position, m_transporterLines[i].transform.position);
                
                // Distance is measured between the two pivots in 3D, so height counts too.
                if (playerDistance > 2.5f)
                    continue;

                bool needRideBelt = false;

                // The axis checks are OR-ed: the belt pushes once the character's pivot is level
                // with or past the belt's on any axis its direction moves along. E.g. a belt at x
                // 3 pointing +x pushes a character at x 4 but not one at x 2.
                if (m_transporterLines[i].VectorDirection.x > 0)
                {
                    if (m_transporterLines[i].transform.position.x <= transform.position.x)
                        needRideBelt = true;
                }

                if (m_transporterLines[i].VectorDirection.x < 0)
                {
                    if (m_transporterLines[i].transform.position.x >= transform.position.x)
                        needRideBelt = true;
                }

                if (m_transporterLines[i].VectorDirection.z > 0)
                {
                    if (m_transporterLines[i].transform.position.z <= transform.position.z)
                        needRideBelt = true;
                }

                if (m_transporterLines[i].VectorDirection.z < 0)
                {
                    if (m_transporterLines[i].transform.position.z >= transform.position.z)
                        needRideBelt = true;
                }

                if (needRideBelt)
                    offset += m_transporterLines[i].MoveSpeedVector;
            }
            
            return offset;
        }

        /// <summary>
        /// The attribute makes the argument optional for callers, who then pass null; this base
        /// ignores it.
        /// </summary>
        public virtual void Tick([System.Runtime.InteropServices.Optional] Transform movingTransform)
        {
            TryAddTransporterLineOffset();
        }
    }
}
