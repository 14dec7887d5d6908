// Stand-in for UnityEngine.AI, plain (there is no navigation mesh): a NavMeshAgent moves straight toward
// its destination at its speed each frame after Update, stops at its stopping distance, turns toward its
// motion at its angular speed; with m_UpdatePosition off only nextPosition moves. A velocity set from outside
// moves it for that frame; then it steers toward its path again, and its velocity is its own. A
// NavMeshObstacle keeps its values.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        internal static readonly List<NavMeshAgent> s_all = new List<NavMeshAgent>();

        public float m_Speed = 3.5f;
        public float m_AngularSpeed = 120f;
        public float m_StoppingDistance;
        public bool m_UpdatePosition = true;
        public bool m_UpdateRotation = true;
        private Vector3 m_position, m_destination, m_velocity, m_setVelocity;
        private bool m_placed, m_hasPath, m_isStopped, m_velocitySet;

        public NavMeshAgent() => s_all.Add(this);

        public float speed { get => m_Speed; set => m_Speed = value; }
        public bool updateRotation { get => m_UpdateRotation; set => m_UpdateRotation = value; }
        public bool isOnNavMesh => isActiveAndEnabled;
        public bool isStopped { get => m_isStopped; set => m_isStopped = value; }

        public Vector3 destination
        {
            get => m_hasPath ? m_destination : Position;
            set => SetDestination(value);
        }

        public Vector3 velocity
        {
            get => m_velocitySet ? m_setVelocity : m_velocity;
            set { m_setVelocity = value; m_velocitySet = true; }
        }

        public Vector3 nextPosition
        {
            get => Position;
            set { Position = value; if (m_UpdatePosition) transform.position = value; }
        }

        // The agent's own position: it follows the transform while updatePosition is on.
        private Vector3 Position
        {
            get
            {
                if (!m_placed || m_UpdatePosition)
                    m_position = transform.position;
                m_placed = true;
                return m_position;
            }
            set { m_position = value; m_placed = true; }
        }

        public bool SetDestination(Vector3 target)
        {
            m_destination = target;
            m_hasPath = true;
            return true;
        }

        public void ResetPath()
        {
            m_hasPath = false;
            m_velocity = Vector3.zero;
        }

        public void Move(Vector3 offset) => nextPosition = Position + offset;

        private void OnDisable()
        {
            ResetPath();
            m_placed = false;
        }

        internal static void StepAll(float dt)
        {
            s_all.RemoveAll(a => a.m_destroyed);
            foreach (var agent in s_all.Where(a => a.isActiveAndEnabled).ToList())
                agent.Step(dt);
        }

        internal static void Forget() => s_all.Clear();

        private void Step(float dt)
        {
            var from = Position;
            var toGo = m_hasPath ? m_destination - from : Vector3.zero;
            m_velocity = m_isStopped || toGo.magnitude <= Mathf.Max(m_StoppingDistance, 0.0001f) ? Vector3.zero
                : toGo.normalized * Mathf.Min(m_Speed, toGo.magnitude / Mathf.Max(dt, 0.0001f));
            var move = m_velocitySet ? m_setVelocity : m_velocity;
            m_velocitySet = false;
            if (move == Vector3.zero)
                return;
            nextPosition = from + move * dt;
            var flat = new Vector3(move.x, 0f, move.z);
            if (m_UpdateRotation && flat != Vector3.zero)
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), m_AngularSpeed * dt);
        }
    }

    public class NavMeshObstacle : Behaviour
    {
        public bool m_Carve;
        public Vector3 m_Size = Vector3.one;

        public bool carving { get => m_Carve; set => m_Carve = value; }
        public Vector3 size { get => m_Size; set => m_Size = value; }
    }
}
