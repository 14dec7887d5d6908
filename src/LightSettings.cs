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
		Apply();
	}

	[Token(Token = "0x6000003")]
	[Address(RVA = "0x1CD90EC", Offset = "0x1CD90EC", VA = "0x1CD90EC")]
	public void Awake()
	{
		Apply();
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
		Shader.SetGlobalFloat(ShadowDistance, shadowDistance);
		Shader.SetGlobalFloat(ShadowFalloffLength, shadowFalloffLength);
		UpdateSpecDir();
		SetFogSettings(screenSpaceFog, fogStart, fogLength);
		RenderSettings.skybox = skybox;
		Shader.SetGlobalTexture(LUTTextureId, lut);
		Shader.SetGlobalFloat(LutIntensity, lutIntensity);
		Shader.SetGlobalInt(LutColors, lutColors);
		SetGrayscale(useGrayscale, grayscaleProgress);
	}

	[Token(Token = "0x6000006")]
	[Address(RVA = "0x1CD932C", Offset = "0x1CD932C", VA = "0x1CD932C")]
	public void SetGrayscale(bool enable, float progress)
	{
		useGrayscale = enable;
		grayscaleProgress = progress;
		SetKeywordEnabled("_GRAYSCALE", enable);
		Shader.SetGlobalFloat(Shader.PropertyToID("_GrayscaleProgress"), progress);
	}

	[Token(Token = "0x6000007")]
	[Address(RVA = "0x1CD9148", Offset = "0x1CD9148", VA = "0x1CD9148")]
	private void UpdateSpecDir()
	{
		Shader.SetGlobalInt(UseCustomSpecDir, useCustomSpecDir ? 1 : 0);
		if (useCustomSpecDir)
		{
			Shader.SetGlobalVector(SpecDir, transform.forward);
		}
	}

	[Token(Token = "0x6000008")]
	[Address(RVA = "0x1CD9248", Offset = "0x1CD9248", VA = "0x1CD9248")]
	private void SetFogSettings(bool enabled, float start, float length)
	{
		SetKeywordEnabled("_SCREEN_SPACE_FOG", enabled);
		SetFogValues(start, length);
	}

	[Token(Token = "0x6000009")]
	[Address(RVA = "0x1CD93E4", Offset = "0x1CD93E4", VA = "0x1CD93E4")]
	private void SetFogValues(float start, float length)
	{
		Shader.SetGlobalFloat(FogStartId, start);
		Shader.SetGlobalFloat(FogLengthId, length);
		Shader.SetGlobalColor(FogTopColorId, fogTopColor);
		Shader.SetGlobalColor(FogBottomColorId, fogBottomColor);
		SetKeywordEnabled("_FOG_DEPTH", useDepth);
		Shader.SetGlobalFloat(FogDepthStartId, fogDepthStart);
		Shader.SetGlobalFloat(FogDepthLengthId, fogDepthLength);
		Shader.SetGlobalFloat(FogDepthOpacityId, fogDepthOpacity);
	}

	[Token(Token = "0x600000A")]
	[Address(RVA = "0x1CD9788", Offset = "0x1CD9788", VA = "0x1CD9788")]
	public void SetFogTopColor(Color color)
	{
		fogTopColor = color;
		Shader.SetGlobalColor(FogTopColorId, color);
	}

	[Token(Token = "0x600000B")]
	[Address(RVA = "0x1CD9844", Offset = "0x1CD9844", VA = "0x1CD9844")]
	public void SetFogBottomColor(Color color)
	{
		fogBottomColor = color;
		Shader.SetGlobalColor(FogBottomColorId, color);
	}

	[Token(Token = "0x600000C")]
	[Address(RVA = "0x1CD9900", Offset = "0x1CD9900", VA = "0x1CD9900")]
	public void SetFogStart(float start)
	{
		fogStart = start;
		Shader.SetGlobalFloat(FogStartId, start);
	}

	[Token(Token = "0x600000D")]
	[Address(RVA = "0x1CD9998", Offset = "0x1CD9998", VA = "0x1CD9998")]
	public void SetFogLength(float length)
	{
		fogLength = length;
		Shader.SetGlobalFloat(FogLengthId, length);
	}

	[Token(Token = "0x600000E")]
	[Address(RVA = "0x1CD9A1C", Offset = "0x1CD9A1C", VA = "0x1CD9A1C")]
	public void SetFogDepthStart(float depthStart)
	{
		fogDepthStart = depthStart;
		Shader.SetGlobalFloat(FogDepthStartId, depthStart);
	}

	[Token(Token = "0x600000F")]
	[Address(RVA = "0x1CD9AB4", Offset = "0x1CD9AB4", VA = "0x1CD9AB4")]
	public void SetFogDepthLength(float depthLength)
	{
		fogDepthLength = depthLength;
		Shader.SetGlobalFloat(FogDepthLengthId, depthLength);
	}

	[Token(Token = "0x6000010")]
	[Address(RVA = "0x1CD9B4C", Offset = "0x1CD9B4C", VA = "0x1CD9B4C")]
	public void SetFogDepthOpacity(float depthOpacity)
	{
		fogDepthOpacity = depthOpacity;
		Shader.SetGlobalFloat(FogDepthOpacityId, depthOpacity);
	}

	[Token(Token = "0x6000011")]
	[Address(RVA = "0x1CD9230", Offset = "0x1CD9230", VA = "0x1CD9230")]
	private void SetKeywordEnabled(string key, bool value)
	{
		if (value)
		{
			Shader.EnableKeyword(key);
		}
		else
		{
			Shader.DisableKeyword(key);
		}
	}

	[Token(Token = "0x6000013")]
	[Address(RVA = "0x1CD9C8C", Offset = "0x1CD9C8C", VA = "0x1CD9C8C")]
	static LightSettings()
	{
		UseCustomSpecDir = Shader.PropertyToID("_UseCustomSpecDir");
		SpecDir = Shader.PropertyToID("_SpecDir");
		FogStartId = Shader.PropertyToID("_FogStart");
		FogTopColorId = Shader.PropertyToID("_FogTopColor");
		FogBottomColorId = Shader.PropertyToID("_FogBottomColor");
		FogLengthId = Shader.PropertyToID("_FogLength");
		FogDepthStartId = Shader.PropertyToID("_FogDepthStart");
		FogDepthLengthId = Shader.PropertyToID("_FogDepthLength");
		FogDepthOpacityId = Shader.PropertyToID("_FogDepthOpacity");
		LUTTextureId = Shader.PropertyToID("_LUT");
		LutColors = Shader.PropertyToID("_LutColors");
		LutIntensity = Shader.PropertyToID("_LutIntensity");
		ShadowDistance = Shader.PropertyToID("_ShadowDistance");
		ShadowFalloffLength = Shader.PropertyToID("_ShadowFalloffLength");
	}
}
