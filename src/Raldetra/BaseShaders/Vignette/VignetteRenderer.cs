/*
 * Builds a full-screen vignette on its own object. Awake creates a new material from the chosen
 * shader and gives the object a quad mesh and that material. It then uploads the tint,
 * transparency, width with the screen ratio, and blend factors. After that, only width and
 * transparency can change, through their setters. The texture, tint and blend modes are read once,
 * in Awake.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Rendering;

namespace Raldetra.BaseShaders.Vignette
{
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

		public void Awake()
		{
			camera = GetComponentInParent<Camera>();
			root = transform;
			// A new material per instance keeps each vignette's properties separate from any other
			// material using the same shader.
			material = new Material(shader);
			material.SetTexture(MainTex, texture);
			InitMeshFilter(root.gameObject);
			InitMeshRenderer(root.gameObject);
			UpdateTint();
			UpdateTransparency();
			UpdateWidth();
			UpdateBlendMode();
		}

		public void SetWidth(float value)
		{
			width = value;
			UpdateWidth();
		}

		public void SetTransparency(float value)
		{
			transparency = value;
			UpdateTransparency();
		}

		private void InitMeshFilter(GameObject root)
		{
			var filter = root.GetComponent<MeshFilter>();
			if (filter == null)
			{
				filter = root.AddComponent<MeshFilter>();
			}
			// Any mesh already on the filter is replaced by a fresh quad on each Awake.
			filter.sharedMesh = CreateMesh();
		}

		private void InitMeshRenderer(GameObject root)
		{
			// RequireComponent guarantees the MeshRenderer exists, so this lookup finds one.
			root.GetComponent<MeshRenderer>().sharedMaterial = material;
		}

		private void UpdateTint()
		{
			material.SetColor(Tint, tint);
		}

		private void UpdateTransparency()
		{
			material.SetFloat(Transparency, transparency);
		}

		/// <summary>
		/// Example: 1920x1080 gives ratio 1.78 and Vertical 0, while 1080x1920 gives 0.5625 and
		/// Vertical 1; the ratio is only recomputed here, so a resolution change shows up on the
		/// next SetWidth.
		/// </summary>
		private void UpdateWidth()
		{
			// The vignette keeps its width along the screen's shorter side.
			var ratio = (float)Screen.width / Screen.height;
			material.SetFloat(Ratio, ratio);
			material.SetFloat(Vertical, ratio < 1f ? 1f : 0f);
			material.SetFloat(Width, width);
		}

		private void UpdateBlendMode()
		{
			// The BlendMode enum values are passed as ints for the shader's blend factor
			// properties.
			material.SetInt(BlendSrc, (int)blendSrc);
			material.SetInt(BlendDst, (int)blendDst);
		}

		/// <summary>
		/// Triangles 0-2-1 and 2-3-1 share the edge from the top-left to the bottom-right corner,
		/// and each UV matches its corner, so the texture covers the quad once.
		/// </summary>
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

		/// <summary>
		/// Resolves every property name to its ID once, before any instance runs Awake.
		/// </summary>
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
