/*
 * Stores default spotlight settings, editable in the Inspector: a view angle held to 0–360
 * degrees, a view distance and a colour. Its line-of-sight step runs during the Scene view gizmo
 * pass only while the toggle is set.
 */
using System;
using UnityEngine;

namespace Raldetra.Content.Utils
{
    public class SpotlightGizmoDrawer : MonoBehaviour
    {
        [SerializeField]
        private SpotlightSettings m_defaultSpotlightSettings;
        [SerializeField]
        private bool m_needDraw;

        public void OnDrawGizmos()
        {
            if (m_needDraw)
            {
                DrawLineOfSight();
            }
        }

        private void DrawLineOfSight()
        {
        }

        [Serializable]
        public class SpotlightSettings
        {
            [Range(0, 360)] public float ViewAngle;
            public float ViewDistance;
            public Color SpotlightColor;
        }
    }
}
