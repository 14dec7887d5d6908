using System.Runtime.CompilerServices;
using UnityEngine;

namespace Raldetra.BaseShaders.VertexAnimation
{
	public class VertexAnimationShifter : MonoBehaviour
	{
		[SerializeField]
		private MeshFilter filter;

		[SerializeField]
		private int offset;

		public void Reset()
		{
			filter = GetComponent<MeshFilter>();
		}

		public void Awake()
		{
			SetOffset(offset);
		}

		private void SetOffset(int value)
		{
			// The offset goes into the mesh's second UV channel, so each copy of the mesh plays the
			// vertex animation shifted by its own frames.
			var mesh = filter.mesh;
			var offsets = new System.Collections.Generic.List<Vector2>();
			for (var i = 0; i < mesh.vertexCount; i++)
			{
				offsets.Add(new Vector2(value, 0f));
			}
			mesh.SetUVs(1, offsets);
		}
	}
}
