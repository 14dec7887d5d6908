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
    }
}
