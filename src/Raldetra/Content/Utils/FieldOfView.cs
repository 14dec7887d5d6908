/*
 * A vision cone: sees what lies within the view radius and within half the view angle of its
 * forward direction, unless a collider of the obstacle layers stands on the line to it. It looks
 * at the player it is given; without one, at the colliders of the target layers around it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Raldetra.Content.Utils
{
    public class FieldOfView : MonoBehaviour
    {
        public Transform player;
        [SerializeField]
        private float m_viewRadius = 10f;
        [SerializeField, Range(0, 360)]
        private float m_viewAngle = 90f;
        [SerializeField]
        private LayerMask m_targetMask;
        [SerializeField]
        private LayerMask m_obstacleMask;

        public float ViewRadius
        {
            get => m_viewRadius;
            set => m_viewRadius = value;
        }

        public List<Transform> FindTargets()
        {
            var targets = new List<Transform>();
            if (player != null)
            {
                if (CanSee(player))
                    targets.Add(player);
                return targets;
            }

            foreach (var target in Physics.OverlapSphere(transform.position, m_viewRadius, m_targetMask))
            {
                if (!targets.Contains(target.transform) && CanSee(target.transform))
                    targets.Add(target.transform);
            }
            return targets;
        }

        private bool CanSee(Transform target)
        {
            var toTarget = target.position - transform.position;
            var distance = toTarget.magnitude;
            if (distance > m_viewRadius)
                return false;
            var flat = new Vector3(toTarget.x, 0, toTarget.z);
            if (flat.sqrMagnitude > 0.0001f && Vector3.Angle(transform.forward, flat) > m_viewAngle / 2)
                return false;
            return !Physics.Raycast(transform.position, toTarget.normalized, distance, m_obstacleMask);
        }
    }
}
