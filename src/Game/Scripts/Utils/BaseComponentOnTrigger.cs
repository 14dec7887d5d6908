/*
 * Base of trigger components that react only to colliders on their affected layers
 * (HapticOnCollision, WindowItem).
 */
using UnityEngine;

namespace Game.Scripts.Utils
{
    public class BaseComponentOnTrigger : MonoBehaviour
    {
        [SerializeField]
        protected LayerMask affectedLayers;

        /// <summary>
        /// True when the collider is not on one of the affected layers, so the trigger ignores it.
        /// </summary>
        protected bool CheckTrigger(Collider other)
        {
            return (affectedLayers.value & (1 << other.gameObject.layer)) == 0;
        }
    }
}
