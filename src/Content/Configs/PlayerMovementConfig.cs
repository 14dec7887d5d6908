/*
 * Creatable config asset for player movement and turning speeds, plus optional acceleration
 * settings grouped under their own inspector header.
 */
using Raldetra.Core.RemoteConfigs;
using UnityEngine;

namespace Content.Configs
{
    [CreateAssetMenu(fileName = "PlayerMovementConfig", menuName = "Configs/Player/PlayerMovementConfig")]
    public class PlayerMovementConfig : RemoteConfig
    {
        public float MovingSpeed;
        public float RotationSpeed;
        
        [Header("Need For Acceleration")]
        public bool IsNeedAcceleration;
        public float MinSpeed;
        public float AccelerationTime;
    }
}
