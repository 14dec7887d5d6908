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
		}

		[Token(Token = "0x6000025")]
		[Address(RVA = "0x1CD8430", Offset = "0x1CD8430", VA = "0x1CD8430")]
		[ContextMenu("Test/Shine")]
		public void RunShine()
		{
		}

		[Token(Token = "0x6000026")]
		[ContextMenu("Test/FinalColor")]
		[Address(RVA = "0x1CD849C", Offset = "0x1CD849C", VA = "0x1CD849C")]
		public void TransitionToFinalColor()
		{
		}

		[Token(Token = "0x6000027")]
		[Address(RVA = "0x1CD8508", Offset = "0x1CD8508", VA = "0x1CD8508")]
		public void SetColors(Color color1, Color color2, Color color3, Color color4)
		{
		}

		[Token(Token = "0x6000028")]
		[Address(RVA = "0x1CD8690", Offset = "0x1CD8690", VA = "0x1CD8690")]
		public void SetVisualColorRatio(int colorCount, Vector4 ratio)
		{
		}

		[Token(Token = "0x6000029")]
		[Address(RVA = "0x1CD87D0", Offset = "0x1CD87D0", VA = "0x1CD87D0")]
		public void SetFinalColor(Color finalColor)
		{
		}

		[Token(Token = "0x600002A")]
		[Address(RVA = "0x1CD8894", Offset = "0x1CD8894", VA = "0x1CD8894")]
		public Color MixFinalColorFromRatio(Vector3 ratio)
		{
			return default(Color);
		}

		[Token(Token = "0x600002C")]
		[Address(RVA = "0x1CD8C8C", Offset = "0x1CD8C8C", VA = "0x1CD8C8C")]
		static ColorMixer()
		{
		}
	}
}
