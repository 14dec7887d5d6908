using System;
using System.Runtime.CompilerServices;
using Il2CppDummyDll;
using UnityEngine;
using UnityEngine.Rendering;

namespace Raldetra.BaseShaders.Vignette
{
	[Token(Token = "0x2000003")]
	[RequireComponent(typeof(MeshRenderer))]
	public class VignetteRenderer : MonoBehaviour
	{
		private static readonly int MainTex;

		private static readonly int Ratio;

		private static readonly int Width;

		private static readonly int BlendSrc;

		private static readonly int BlendDst;

		private static readonly int Transparency;

		private static readonly int Tint;

		private static readonly int Vertical;

		[SerializeField]
		private Texture2D texture;

		[SerializeField]
		private Shader shader;

		[SerializeField]
		private Color tint;

		[SerializeField]
		[Space]
		private BlendMode blendSrc;

		[SerializeField]
		private BlendMode blendDst;

		[SerializeField]
		[Range(0f, 1f)]
		private float transparency;

		[Range(0f, 2f)]
		[SerializeField]
		private float width;

		private Material material;

		private Camera camera;

		private Transform root;

		[Token(Token = "0x6000014")]
		[Address(RVA = "0x1CDA228", Offset = "0x1CDA228", VA = "0x1CDA228")]
		public void Awake()
		{
		}

		[Token(Token = "0x6000015")]
		[Address(RVA = "0x1CDA790", Offset = "0x1CDA790", VA = "0x1CDA790")]
		public void SetWidth(float value)
		{
		}

		[Token(Token = "0x6000016")]
		[Address(RVA = "0x1CDA8E4", Offset = "0x1CDA8E4", VA = "0x1CDA8E4")]
		public void SetTransparency(float value)
		{
		}

		[Token(Token = "0x6000017")]
		[Address(RVA = "0x1CDA450", Offset = "0x1CDA450", VA = "0x1CDA450")]
		private void InitMeshFilter(GameObject root)
		{
		}

		[Token(Token = "0x6000018")]
		[Address(RVA = "0x1CDA4DC", Offset = "0x1CDA4DC", VA = "0x1CDA4DC")]
		private void InitMeshRenderer(GameObject root)
		{
		}

		[Token(Token = "0x6000019")]
		[Address(RVA = "0x1CDB170", Offset = "0x1CDB170", VA = "0x1CDB170")]
		private void UpdateTint()
		{
		}

		[Token(Token = "0x600001A")]
		[Address(RVA = "0x1CDA8EC", Offset = "0x1CDA8EC", VA = "0x1CDA8EC")]
		private void UpdateTransparency()
		{
		}

		[Token(Token = "0x600001B")]
		[Address(RVA = "0x1CDA83C", Offset = "0x1CDA83C", VA = "0x1CDA83C")]
		private void UpdateWidth()
		{
		}

		[Token(Token = "0x600001C")]
		[Address(RVA = "0x1CDB230", Offset = "0x1CDB230", VA = "0x1CDB230")]
		private void UpdateBlendMode()
		{
		}

		[Token(Token = "0x600001D")]
		[Address(RVA = "0x1CDAA30", Offset = "0x1CDAA30", VA = "0x1CDAA30")]
		private Mesh CreateMesh()
		{
			return null;
		}

		[Token(Token = "0x600001F")]
		[Address(RVA = "0x1CDB324", Offset = "0x1CDB324", VA = "0x1CDB324")]
		static VignetteRenderer()
		{
		}
	}
}
