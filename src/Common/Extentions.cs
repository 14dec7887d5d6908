/*
 * Adds two ScrollRect extension methods in the Common namespace: one takes a child RectTransform,
 * the other a Vector2 position, and each returns a Vector2.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Common
{
    public static class Extentions
    {
        public static Vector2 GetSnapToPositionToBringChildIntoView(this ScrollRect instance, RectTransform child)
        {
            return default(Vector2);
        }

        public static Vector2 SnapVertical(this ScrollRect instance, Vector2 position)
        {
            return default(Vector2);
        }
    }
}
