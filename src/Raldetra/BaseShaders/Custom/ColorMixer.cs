using System.Runtime.CompilerServices;
using Il2CppDummyDll;
using UnityEngine;

namespace Raldetra.BaseShaders.Custom
{
	[Token(Token = "0x2000005")]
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

		[Token(Token = "0x6000024")]
		[Address(RVA = "0x1CD83B8", Offset = "0x1CD83B8", VA = "0x1CD83B8")]
		private void Awake()
		{
			m_mixMaterial = GetComponent<MeshRenderer>().material;
		}

		[Token(Token = "0x6000025")]
		[Address(RVA = "0x1CD8430", Offset = "0x1CD8430", VA = "0x1CD8430")]
		[ContextMenu("Test/Shine")]
		public void RunShine()
		{
			m_shineAnimation.Play("Shine");
		}

		[Token(Token = "0x6000026")]
		[ContextMenu("Test/FinalColor")]
		[Address(RVA = "0x1CD849C", Offset = "0x1CD849C", VA = "0x1CD849C")]
		public void TransitionToFinalColor()
		{
			m_shineAnimation.Play("FinalColor");
		}

		[Token(Token = "0x6000027")]
		[Address(RVA = "0x1CD8508", Offset = "0x1CD8508", VA = "0x1CD8508")]
		public void SetColors(Color color1, Color color2, Color color3, Color color4)
		{
			m_mixMaterial.SetColor(Color1ID, color1);
			m_mixMaterial.SetColor(Color2ID, color2);
			m_mixMaterial.SetColor(Color3ID, color3);
			m_mixMaterial.SetColor(Color4ID, color4);
		}

		[Token(Token = "0x6000028")]
		[Address(RVA = "0x1CD8690", Offset = "0x1CD8690", VA = "0x1CD8690")]
		public void SetVisualColorRatio(int colorCount, Vector4 ratio)
		{
			m_mixMaterial.SetInt(ColorCountID, colorCount);
			m_mixMaterial.SetVector(ColorRatioID, ratio);
		}

		[Token(Token = "0x6000029")]
		[Address(RVA = "0x1CD87D0", Offset = "0x1CD87D0", VA = "0x1CD87D0")]
		public void SetFinalColor(Color finalColor)
		{
			m_mixMaterial.SetColor(FinalColorID, finalColor);
		}

		[Token(Token = "0x600002A")]
		[Address(RVA = "0x1CD8894", Offset = "0x1CD8894", VA = "0x1CD8894")]
		public Color MixFinalColorFromRatio(Vector3 ratio)
		{
			// The first three colours take the ratio's parts, the fourth what is left.
			return m_mixMaterial.GetColor(Color1ID) * ratio.x + m_mixMaterial.GetColor(Color2ID) * ratio.y
				+ m_mixMaterial.GetColor(Color3ID) * ratio.z + m_mixMaterial.GetColor(Color4ID) * Mathf.Max(0f, 1f - ratio.x - ratio.y - ratio.z);
		}

		[Token(Token = "0x600002C")]
		[Address(RVA = "0x1CD8C8C", Offset = "0x1CD8C8C", VA = "0x1CD8C8C")]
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
