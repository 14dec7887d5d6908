using System;
using UnityEngine;

namespace Content.Scripts.BaseCharacters.Enemy
{
    [Serializable]
    public class PatrollingPoint
    {
        public Transform point;
        
        [Header("In Seconds")]
        public float delay;

        [Header("In Meters")]
        public float movementSpeed;
        public float angularSpeed;

        [Header("Finish Rotation")]
        public bool isNeedFinishRotation;
        public float finishRotationDuration;

        // As the patrol reads a point: its transform, speed, the next point (linked by
        // PointsPlayerController.ConfigurePoints) and the way from here to it.
        public Transform transform => point;
        public float Speed => movementSpeed;
        public PatrollingPoint NextPoint { get; set; }
        public Vector3 Direction => (NextPoint.point.position - point.position).normalized;
        public bool IsFocus;
        public PatrollingPoint ReturnPoint { get; set; }
        public bool IsReturnPoint => ReturnPoint != null;
    }
}
