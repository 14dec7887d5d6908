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
			camera = GetComponentInParent<Camera>();
			root = transform;
			material = new Material(shader);
			material.SetTexture(MainTex, texture);
			InitMeshFilter(root.gameObject);
			InitMeshRenderer(root.gameObject);
			UpdateTint();
			UpdateTransparency();
			UpdateWidth();
			UpdateBlendMode();
		}

		[Token(Token = "0x6000015")]
		[Address(RVA = "0x1CDA790", Offset = "0x1CDA790", VA = "0x1CDA790")]
		public void SetWidth(float value)
		{
			width = value;
			UpdateWidth();
		}

		[Token(Token = "0x6000016")]
		[Address(RVA = "0x1CDA8E4", Offset = "0x1CDA8E4", VA = "0x1CDA8E4")]
		public void SetTransparency(float value)
		{
			transparency = value;
			UpdateTransparency();
		}

		[Token(Token = "0x6000017")]
		[Address(RVA = "0x1CDA450", Offset = "0x1CDA450", VA = "0x1CDA450")]
		private void InitMeshFilter(GameObject root)
		{
			var filter = root.GetComponent<MeshFilter>();
			if (filter == null)
			{
				filter = root.AddComponent<MeshFilter>();
			}
			filter.sharedMesh = CreateMesh();
		}

		[Token(Token = "0x6000018")]
		[Address(RVA = "0x1CDA4DC", Offset = "0x1CDA4DC", VA = "0x1CDA4DC")]
		private void InitMeshRenderer(GameObject root)
		{
			root.GetComponent<MeshRenderer>().sharedMaterial = material;
		}

		[Token(Token = "0x6000019")]
		[Address(RVA = "0x1CDB170", Offset = "0x1CDB170", VA = "0x1CDB170")]
		private void UpdateTint()
		{
			material.SetColor(Tint, tint);
		}

		[Token(Token = "0x600001A")]
		[Address(RVA = "0x1CDA8EC", Offset = "0x1CDA8EC", VA = "0x1CDA8EC")]
		private void UpdateTransparency()
		{
			material.SetFloat(Transparency, transparency);
		}

		[Token(Token = "0x600001B")]
		[Address(RVA = "0x1CDA83C", Offset = "0x1CDA83C", VA = "0x1CDA83C")]
		private void UpdateWidth()
		{
			// The vignette keeps its width along the screen's shorter side.
			var ratio = (float)Screen.width / Screen.height;
			material.SetFloat(Ratio, ratio);
			material.SetFloat(Vertical, ratio < 1f ? 1f : 0f);
			material.SetFloat(Width, width);
		}

		[Token(Token = "0x600001C")]
		[Address(RVA = "0x1CDB230", Offset = "0x1CDB230", VA = "0x1CDB230")]
		private void UpdateBlendMode()
		{
			material.SetInt(BlendSrc, (int)blendSrc);
			material.SetInt(BlendDst, (int)blendDst);
		}

		[Token(Token = "0x600001D")]
		[Address(RVA = "0x1CDAA30", Offset = "0x1CDAA30", VA = "0x1CDAA30")]
		private Mesh CreateMesh()
		{
			// A quad over the whole view, in clip space: the shader draws it in front of the camera.
			return new Mesh
			{
				name = "Vignette",
				vertices = new[] { new Vector3(-1f, -1f, 0f), new Vector3(1f, -1f, 0f), new Vector3(-1f, 1f, 0f), new Vector3(1f, 1f, 0f) },
				uv = new[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f) },
				triangles = new[] { 0, 2, 1, 2, 3, 1 }
			};
		}

		[Token(Token = "0x600001F")]
		[Address(RVA = "0x1CDB324", Offset = "0x1CDB324", VA = "0x1CDB324")]
		static VignetteRenderer()
		{
			MainTex = Shader.PropertyToID("_MainTex");
			Ratio = Shader.PropertyToID("_Ratio");
			Width = Shader.PropertyToID("_Width");
			BlendSrc = Shader.PropertyToID("_BlendSrc");
			BlendDst = Shader.PropertyToID("_BlendDst");
			Transparency = Shader.PropertyToID("_Transparency");
			Tint = Shader.PropertyToID("_Tint");
			Vertical = Shader.PropertyToID("_Vertical");
		}
	}
}
