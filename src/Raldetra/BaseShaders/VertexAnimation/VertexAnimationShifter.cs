using System.Runtime.CompilerServices;
using Il2CppDummyDll;
using UnityEngine;

namespace Raldetra.BaseShaders.VertexAnimation
{
	[Token(Token = "0x2000004")]
	public class VertexAnimationShifter : MonoBehaviour
	{
		[SerializeField]
		private MeshFilter filter;

		[SerializeField]
		private int offset;

		[Token(Token = "0x6000020")]
		[Address(RVA = "0x1CD9FAC", Offset = "0x1CD9FAC", VA = "0x1CD9FAC")]
		public void Reset()
		{
			filter = GetComponent<MeshFilter>();
		}

		[Token(Token = "0x6000021")]
		[Address(RVA = "0x1CDA024", Offset = "0x1CDA024", VA = "0x1CDA024")]
		public void Awake()
		{
			SetOffset(offset);
		}

		[Token(Token = "0x6000022")]
		[Address(RVA = "0x1CDA084", Offset = "0x1CDA084", VA = "0x1CDA084")]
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
