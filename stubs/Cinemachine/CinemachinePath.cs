// Stand-in for Cinemachine's path: waypoints joined by straight lines (no bezier tangents: a tangent is its
// segment's way), evaluated in path units (waypoint index), distance or normalized (0..1 of the length);
// positions and tangents are in world space.
using System;
using UnityEngine;

namespace Cinemachine
{
    /// <summary>
    /// Distance and normalized positions are turned into path units by the path's DistanceToPos,
    /// which walks the segment lengths, before the path evaluates by waypoint index.
    /// </summary>
    public abstract class CinemachinePathBase : MonoBehaviour
    {
        public enum PositionUnits { PathUnits, Distance, Normalized }

        public abstract float MaxPos { get; }
        public abstract Vector3 EvaluatePosition(float pos);
        public abstract Vector3 EvaluateTangent(float pos);
        public abstract float PathLength { get; }
        protected abstract float DistanceToPos(float distance);

        public float MaxUnit(PositionUnits units) =>
            units == PositionUnits.Normalized ? 1f : units == PositionUnits.Distance ? PathLength : MaxPos;

        public Vector3 EvaluatePositionAtUnit(float pos, PositionUnits units) => EvaluatePosition(ToPathUnits(pos, units));

        public Vector3 EvaluateTangentAtUnit(float pos, PositionUnits units) => EvaluateTangent(ToPathUnits(pos, units));

        private float ToPathUnits(float pos, PositionUnits units) =>
            units == PositionUnits.PathUnits ? pos : DistanceToPos(units == PositionUnits.Normalized ? pos * PathLength : pos);
    }

    public class CinemachinePath : CinemachinePathBase
    {
        [Serializable]
        public struct Waypoint
        {
            /// <summary>
            /// Waypoints here hold only a position; Cinemachine's Waypoint also carries a tangent
            /// and a roll.
            /// </summary>
            public Vector3 position;
        }

        public bool m_Looped;
        public Waypoint[] m_Waypoints = Array.Empty<Waypoint>();

        private int Count => m_Looped ? m_Waypoints.Length : m_Waypoints.Length - 1;
        public override float MaxPos => Mathf.Max(0, Count);

        private Vector3 Point(int i) => m_Waypoints[i % m_Waypoints.Length].position;

        public override float PathLength
        {
            get
            {
                float length = 0f;
                for (int i = 0; i < Count; i++)
                    length += Vector3.Distance(Point(i), Point(i + 1));
                return length;
            }
        }

        public override Vector3 EvaluatePosition(float pos)
        {
            if (m_Waypoints.Length == 0)
                return transform.position;
            pos = Mathf.Clamp(pos, 0f, MaxPos);
            int i = Mathf.Min((int)pos, Mathf.Max(0, Count - 1));
            var local = Count <= 0 ? Point(0) : Vector3.Lerp(Point(i), Point(i + 1), pos - i);
            return transform.TransformPoint(local);
        }

        public override Vector3 EvaluateTangent(float pos)
        {
            if (Count <= 0)
                return transform.rotation * Vector3.forward;
            int i = Mathf.Min((int)Mathf.Clamp(pos, 0f, MaxPos), Count - 1);
            return transform.rotation * (Point(i + 1) - Point(i));
        }

        protected override float DistanceToPos(float distance)
        {
            for (int i = 0; i < Count; i++)
            {
                float segment = Vector3.Distance(Point(i), Point(i + 1));
                if (distance <= segment)
                    return i + (segment > 0f ? distance / segment : 0f);
                distance -= segment;
            }
            return MaxPos;
        }
    }
}
