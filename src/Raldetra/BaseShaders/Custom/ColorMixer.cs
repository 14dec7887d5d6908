/*
 * Drives a per-object colour-mixing material. Awake grabs the renderer's own material instance,
 * and the setters write four colours, a colour count with ratios, and a final colour into it.
 * MixFinalColorFromRatio reads those colours back to blend them on the CPU. The two test entries
 * play the Shine and FinalColor clips on the referenced Animation.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Raldetra.BaseShaders.Custom
{
	[RequireComponent(typeof(Animation))]
	public class ColorMixer : MonoBehaviour
	{
		private static int Color1ID;

		private static int Color2ID;

		private static int Color3ID;

		private static int Color4ID;

		private static int ColorCountID;

		private static int ColorRatioID;

		private static int FinalColorID;

		[SerializeField]
		private Animation m_shineAnimation;

		private Material m_mixMaterial;

		private void Awake()
		{
			// Accessing .material gives this renderer its own copy, so values set here don't reach
			// other objects sharing the material; every method below needs this to have run first.
			m_mixMaterial = GetComponent<MeshRenderer>().material;
		}

		[ContextMenu("Test/Shine")]
		public void RunShine()
		{
			m_shineAnimation.Play("Shine");
		}

		[ContextMenu("Test/FinalColor")]
		public void TransitionToFinalColor()
		{
			m_shineAnimation.Play("FinalColor");
		}

		public void SetColors(Color color1, Color color2, Color color3, Color color4)
		{
			m_mixMaterial.SetColor(Color1ID, color1);
			m_mixMaterial.SetColor(Color2ID, color2);
			m_mixMaterial.SetColor(Color3ID, color3);
			m_mixMaterial.SetColor(Color4ID, color4);
		}

		/// <summary>
		/// Both values go to the shader as given, with no check that the count or ratios agree.
		/// </summary>
		public void SetVisualColorRatio(int colorCount, Vector4 ratio)
		{
			m_mixMaterial.SetInt(ColorCountID, colorCount);
			m_mixMaterial.SetVector(ColorRatioID, ratio);
		}

		public void SetFinalColor(Color finalColor)
		{
			m_mixMaterial.SetColor(FinalColorID, finalColor);
		}

		/// <summary>
		/// Example: ratio (0.5, 0.25, 0) weights the colours 0.5, 0.25, 0 and 0.25; if the parts
		/// add up past 1, the fourth weight clamps to 0 rather than going negative.
		/// </summary>
		public Color MixFinalColorFromRatio(Vector3 ratio)
		{
			// The first three colours take the ratio's parts, the fourth what is left.
			return m_mixMaterial.GetColor(Color1ID) * ratio.x + m_mixMaterial.GetColor(Color2ID) * ratio.y
				+ m_mixMaterial.GetColor(Color3ID) * ratio.z + m_mixMaterial.GetColor(Color4ID) * Mathf.Max(0f, 1f - ratio.x - ratio.y - ratio.z);
		}

		static ColorMixer()
		{
			Color1ID = Shader.PropertyToID("_Color1");
			Color2ID = Shader.PropertyToID("_Color2");
			Color3ID = Shader.PropertyToID("_Color3");
			Color4ID = Shader.PropertyToID("_Color4");
			ColorCountID = Shader.PropertyToID("_ColorCount");
			ColorRatioID = Shader.PropertyToID("_ColorRatio");
			FinalColorID = Shader.PropertyToID("_FinalColor");
		}
	}
}
