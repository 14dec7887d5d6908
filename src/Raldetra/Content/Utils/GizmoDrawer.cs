/*
 * Draws a filled or wire sphere or cube at this object's position in the Scene view, with the
 * shape, colour and size set in the Inspector.
 */
using UnityEngine;

namespace Raldetra.Content.Utils
{
    public class GizmoDrawer : MonoBehaviour
    {
        [SerializeField]
        private bool NeedDraw;
            
        [SerializeField]
        private GizmoType renderType;
        [SerializeField]
        private Color color;
        [SerializeField]
        private float size;

        private void OnDrawGizmos()
        {
            // The toggle is off by default, so nothing draws until it is ticked.
            if (NeedDraw == false)
                return;
            switch (renderType)
            {
                case GizmoType.Sphere:
                    Gizmos.color = color;
                    Gizmos.DrawSphere(transform.position, size);
                    break;
                case GizmoType.Cube:
                    Gizmos.color = color;
                    // Size is a cube's full edge but a sphere's radius, so size 2 gives a 2-unit
                    // cube yet a 4-unit-wide sphere.
                    Gizmos.DrawCube(transform.position, new Vector3(size, size, size));
                    break;
                case GizmoType.WireSphere:
                    Gizmos.color = color;
                    Gizmos.DrawWireSphere(transform.position, size);
                    break;
                case GizmoType.WireCube:
                    Gizmos.color = color;
                    Gizmos.DrawWireCube(transform.position, new Vector3(size, size, size));
                    break;
            }
        }

        /// <summary>
        /// Unity saves the chosen shape as its index, so reordering entries changes what saved
        /// components show.
        /// </summary>
        private enum GizmoType
        {
            Sphere,
            Cube,
            WireSphere,
            WireCube
        }
    }
}
