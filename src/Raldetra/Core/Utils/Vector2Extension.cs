/*
 * Puts a flat vector into 3D space on the z = 0 plane.
 */
using UnityEngine;

namespace Raldetra.Core.Utils
{
    public static class Vector2Extension
    {
        public static Vector3 XY0(this Vector2 vector)
        {
            return new Vector3(vector.x, vector.y, 0f);
        }
    }
}
