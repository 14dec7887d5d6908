using System;
using System.Runtime.CompilerServices;
using Il2CppDummyDll;
using UnityEngine;

[Token(Token = "0x2000002")]
public class LightSettings : MonoBehaviour
{
	private static readonly int UseCustomSpecDir;

	private static readonly int SpecDir;

	private static readonly int FogStartId;

	private static readonly int FogTopColorId;

	private static readonly int FogBottomColorId;

	private static readonly int FogLengthId;

	private static readonly int FogDepthStartId;

	private static readonly int FogDepthLengthId;

	private static readonly int FogDepthOpacityId;

	private static readonly int LUTTextureId;

	private static readonly int LutColors;

	private static readonly int LutIntensity;

	private static readonly int ShadowDistance;

	private static readonly int ShadowFalloffLength;

	[SerializeField]
	[Space]
	private float shadowDistance;

	[SerializeField]
	private float shadowFalloffLength;

	[Space]
	[SerializeField]
	private bool useCustomSpecDir;

	[SerializeField]
	[Header("Fog")]
	private bool screenSpaceFog;

	[SerializeField]
	private Color fogTopColor;

	[SerializeField]
	private Color fogBottomColor;

	[SerializeField]
	[Range(0f, 2000f)]
	private float fogStart;

	[Range(0f, 100f)]
	[SerializeField]
	private float fogLength;

	[SerializeField]
	[Header("Depth")]
	private bool useDepth;

	[Min(0f)]
	[SerializeField]
	private float fogDepthStart;

	[Min(0f)]
	[SerializeField]
	private float fogDepthLength;

	[Min(0f)]
	[SerializeField]
	private float fogDepthOpacity;

	[SerializeField]
	[Space]
	private Material skybox;

	[SerializeField]
	[Space]
	private Texture2D lut;

	[Range(0f, 1f)]
	[SerializeField]
	private float lutIntensity;

	[SerializeField]
	private int lutColors;

	[SerializeField]
	[Space]
	private bool useGrayscale;

	[Range(0f, 1f)]
	[SerializeField]
	private float grayscaleProgress;

	[Token(Token = "0x6000001")]
	[Address(RVA = "0x1CD8E40", Offset = "0x1CD8E40", VA = "0x1CD8E40")]
	public void Reset()
	{
	}

	[Token(Token = "0x6000002")]
	[Address(RVA = "0x1CD8E5C", Offset = "0x1CD8E5C", VA = "0x1CD8E5C")]
	public void OnValidate()
	{
	}

	[Token(Token = "0x6000003")]
	[Address(RVA = "0x1CD90EC", Offset = "0x1CD90EC", VA = "0x1CD90EC")]
	public void Awake()
	{
	}

	[Token(Token = "0x6000004")]
	[Address(RVA = "0x1CD90F0", Offset = "0x1CD90F0", VA = "0x1CD90F0")]
	public void OnDrawGizmos()
	{
	}

	[Token(Token = "0x6000005")]
	[Address(RVA = "0x1CD8E60", Offset = "0x1CD8E60", VA = "0x1CD8E60")]
	public void Apply()
	{
	}

	[Token(Token = "0x6000006")]
	[Address(RVA = "0x1CD932C", Offset = "0x1CD932C", VA = "0x1CD932C")]
	public void SetGrayscale(bool enable, float progress)
	{
	}

	[Token(Token = "0x6000007")]
	[Address(RVA = "0x1CD9148", Offset = "0x1CD9148", VA = "0x1CD9148")]
	private void UpdateSpecDir()
	{
	}

	[Token(Token = "0x6000008")]
	[Address(RVA = "0x1CD9248", Offset = "0x1CD9248", VA = "0x1CD9248")]
	private void SetFogSettings(bool enabled, float start, float length)
	{
	}

	[Token(Token = "0x6000009")]
	[Address(RVA = "0x1CD93E4", Offset = "0x1CD93E4", VA = "0x1CD93E4")]
	private void SetFogValues(float start, float length)
	{
	}

	[Token(Token = "0x600000A")]
	[Address(RVA = "0x1CD9788", Offset = "0x1CD9788", VA = "0x1CD9788")]
	public void SetFogTopColor(Color color)
	{
	}

	[Token(Token = "0x600000B")]
	[Address(RVA = "0x1CD9844", Offset = "0x1CD9844", VA = "0x1CD9844")]
	public void SetFogBottomColor(Color color)
	{
	}

	[Token(Token = "0x600000C")]
	[Address(RVA = "0x1CD9900", Offset = "0x1CD9900", VA = "0x1CD9900")]
	public void SetFogStart(float start)
	{
	}

	[Token(Token = "0x600000D")]
	[Address(RVA = "0x1CD9998", Offset = "0x1CD9998", VA = "0x1CD9998")]
	public void SetFogLength(float length)
	{
	}

	[Token(Token = "0x600000E")]
	[Address(RVA = "0x1CD9A1C", Offset = "0x1CD9A1C", VA = "0x1CD9A1C")]
	public void SetFogDepthStart(float depthStart)
	{
	}

	[Token(Token = "0x600000F")]
	[Address(RVA = "0x1CD9AB4", Offset = "0x1CD9AB4", VA = "0x1CD9AB4")]
	public void SetFogDepthLength(float depthLength)
	{
	}

	[Token(Token = "0x6000010")]
	[Address(RVA = "0x1CD9B4C", Offset = "0x1CD9B4C", VA = "0x1CD9B4C")]
	public void SetFogDepthOpacity(float depthOpacity)
	{
	}

	[Token(Token = "0x6000011")]
	[Address(RVA = "0x1CD9230", Offset = "0x1CD9230", VA = "0x1CD9230")]
	private void SetKeywordEnabled(string key, bool value)
	{
	}

	[Token(Token = "0x6000013")]
	[Address(RVA = "0x1CD9C8C", Offset = "0x1CD9C8C", VA = "0x1CD9C8C")]
	static LightSettings()
	{
	}
}
