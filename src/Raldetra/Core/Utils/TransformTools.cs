/*
 * Static helpers for removing a transform's children and for scaling a 3D object to fit inside a
 * frame.
 */
using UnityEngine;

namespace Raldetra.Core.Utils {
    public static class TransformTools {
        public static void RemoveAllChildren(Transform transform) {
            // Walks from the last child to the first, so each index stays valid while destroying.
            for (var i = transform.childCount - 1; i >= 0; i--) Object.Destroy(transform.GetChild(i).gameObject);
        }

        public static float Calculate3DObjectScale(Bounds gObjectBounds, Bounds borderBounds) {
            var scale = 1f;

            var gObjectXScale = gObjectBounds.size.x;
            var gObjectYScale = gObjectBounds.size.y;

            var borderXScale = borderBounds.size.x;
            var borderYScale = borderBounds.size.y;

            float finalXScale = borderXScale / gObjectXScale;
            float finalYScale = borderYScale / gObjectYScale;

            // The smaller ratio wins so the object fits both axes, e.g. object 2x4 and border 6x6
            // give 3 and 1.5, returning 1.5; Z is ignored.
            if (finalXScale < finalYScale) {
                scale = finalXScale;
            }
            else {
                scale = finalYScale;
            }

            return scale;
        }
    }
}
