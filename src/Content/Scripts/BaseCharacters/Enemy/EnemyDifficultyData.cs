/*
 * Serializable group of enemy timers and a close-distance threshold, edited together in the
 * inspector.
 */
using System;

namespace Content.Scripts.BaseCharacters.Enemy
{
    [Serializable]
    public class EnemyDifficultyData
    {
        public float DetectTimer;
        public float ReloadTimer;
        public float CloseDistance;
        public float CloseDistanceTimer;
    }
}
