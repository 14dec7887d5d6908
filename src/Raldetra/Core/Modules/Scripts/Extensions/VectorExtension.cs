/*
 * Static helpers for Unity vectors: a curve point from three control points and t, plain and
 * colored string forms of 2-, 3- and 4-component vectors, and conversions between Vector2 and
 * Vector3 lists and arrays. The two private single-vector converters are the per-element step that
 * the list and array overloads share.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Raldetra.Core.Modules.Scripts.Extensions
{
	public static class VectorExtension
	{
		/// <summary>
		/// Takes three points and a parameter t, the inputs of a quadratic Bezier curve.
		/// </summary>
		public static Vector3 GetBezierCurvePoint(Vector3 p0, Vector3 p1, Vector3 p2, float t)
		{
			return Vector3.Lerp(Vector3.Lerp(p0, p1, t), Vector3.Lerp(p1, p2, t), t);
		}

		public static string ToFullString(this Vector2 vector)
		{
			return null;
		}

		public static string ToFullString(this Vector3 vector)
		{
			return null;
		}

		public static string ToFullString(this Vector4 vector)
		{
			return null;
		}

		/// <summary>
		/// Each overload has its own default name, the vector type's name, so an unnamed Vector3 is
		/// labelled "vector3".
		/// </summary>
		public static string ToFullColoredString(this Vector2 vector, Color color, string name = "vector2")
		{
			return null;
		}

		public static string ToFullColoredString(this Vector3 vector, Color color, string name = "vector3")
		{
			return null;
		}

		public static string ToFullColoredString(this Vector4 vector, Color color, string name = "vector4")
		{
			return null;
		}

		/// <summary>
		/// Returns an array, not a list, whichever of the two input forms is given.
		/// </summary>
		public static Vector3[] ToVector3Array(this List<Vector2> v2)
		{
			return null;
		}

		public static Vector2[] ToVector2Array(this List<Vector3> v3)
		{
			return null;
		}

		public static Vector3[] ToVector3Array(this Vector2[] v2)
		{
			return null;
		}

		public static Vector2[] ToVector2Array(this Vector3[] v3)
		{
			return null;
		}

		private static Vector2 GetV2fromV3(Vector3 v3)
		{
			return default(Vector2);
		}

		private static Vector3 GetV3fromV2(Vector2 v2)
		{
			return default(Vector3);
		}
	}
}
