/*
 * Each frame after animation, pins this object to its parent's origin with world-identity
 * rotation.
 */
using UnityEngine;

namespace Content.Scripts.BaseCharacters.Enemy
{
    public class EnemyPhysicalBody : MonoBehaviour
    {
        private void LateUpdate()
        {
            FreezePositionAndRotation();
        }

        private void FreezePositionAndRotation()
        {
            transform.localPosition = Vector3.zero;
            transform.rotation = Quaternion.identity;
        }
    }
}
