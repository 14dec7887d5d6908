/*
 * Gets world-space bounds for any object. It tries Renderer, then Collider, then RectTransform,
 * and falls back to a zero-size box at the transform's position.
 */
using UnityEngine;

namespace Raldetra.Core.Utils
{
    public static class GameObjectTools
    {
        public static Bounds GetGameObjectBounds(GameObject gObject)
        {
            if (gObject.TryGetComponent<Renderer>(out var renderer))
                return renderer.bounds;
            if (gObject.TryGetComponent<Collider>(out var collider))
                return collider.bounds;
            if (gObject.TryGetComponent<RectTransform>(out var rectTransform))
                return new Bounds(rectTransform.TransformPoint(rectTransform.rect.center), rectTransform.rect.size.XY0());
            return new Bounds(gObject.transform.position, Vector3.zero);
        }
    }
}
