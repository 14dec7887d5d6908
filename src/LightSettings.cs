/*
 * Pushes one scene's shadow, specular, fog, skybox, lookup-texture and grayscale settings from
 * serialized fields into Unity's global shader state, so any material that reads those global
 * properties and keywords picks them up. Apply does the full push, and it runs both on Awake and
 * on OnValidate, so inspector edits show at once. The public setters change one field and its
 * global value without a full Apply. Because the values are global, whichever instance wrote last
 * decides what every shader sees.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class LightSettings : MonoBehaviour
{
	/// <summary>
	/// Property IDs filled once by the static constructor, which runs before any instance method
	/// can use them.
	/// </summary>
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

	/// <summary>
	/// Sent as an int exactly as set; nothing here bounds it.
	/// </summary>
	[SerializeField]
	private int lutColors;

	[SerializeField]
	[Space]
	private bool useGrayscale;

	[Range(0f, 1f)]
	[SerializeField]
	private float grayscaleProgress;

	public void Reset()
	{
	}

	/// <summary>
	/// Unity calls this in the editor when an inspector value changes, so each edit republishes
	/// every setting.
	/// </summary>
	public void OnValidate()
	{
		Apply();
	}

	public void Awake()
	{
		Apply();
	}

	public void OnDrawGizmos()
	{
	}

	/// <summary>
	/// Each step writes its own properties, so this rewrites all global state from the fields and
	/// undoes any global changes made since that no setter stored.
	/// </summary>
	public void Apply()
	{
		Shader.SetGlobalFloat(ShadowDistance, shadowDistance);
		Shader.SetGlobalFloat(ShadowFalloffLength, shadowFalloffLength);
		UpdateSpecDir();
		SetFogSettings(screenSpaceFog, fogStart, fogLength);
		// Scene-level rather than a shader global; a null field leaves the scene with no skybox
		// material.
		RenderSettings.skybox = skybox;
		Shader.SetGlobalTexture(LUTTextureId, lut);
		Shader.SetGlobalFloat(LutIntensity, lutIntensity);
		Shader.SetGlobalInt(LutColors, lutColors);
		SetGrayscale(useGrayscale, grayscaleProgress);
	}

	/// <summary>
	/// Stores the values first so a later Apply, such as one from OnValidate, keeps them instead of
	/// restoring the old inspector values.
	/// </summary>
	public void SetGrayscale(bool enable, float progress)
	{
		useGrayscale = enable;
		grayscaleProgress = progress;
		SetKeywordEnabled("_GRAYSCALE", enable);
		Shader.SetGlobalFloat(Shader.PropertyToID("_GrayscaleProgress"), progress);
	}

	private void UpdateSpecDir()
	{
		Shader.SetGlobalInt(UseCustomSpecDir, useCustomSpecDir ? 1 : 0);
		if (useCustomSpecDir)
		{
			// Read only when Apply runs, so rotating the object afterwards leaves _SpecDir
			// unchanged until the next Awake or OnValidate.
			Shader.SetGlobalVector(SpecDir, transform.forward);
		}
	}

	private void SetFogSettings(bool enabled, float start, float length)
	{
		SetKeywordEnabled("_SCREEN_SPACE_FOG", enabled);
		SetFogValues(start, length);
	}

	/// <summary>
	/// Start and length come from the arguments, while colours and depth settings come from the
	/// fields.
	/// </summary>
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

	/// <summary>
	/// Like the setters below, this writes the field before the global value, so a later Apply
	/// republishes the new value.
	/// </summary>
	public void SetFogTopColor(Color color)
	{
		fogTopColor = color;
		Shader.SetGlobalColor(FogTopColorId, color);
	}

	public void SetFogBottomColor(Color color)
	{
		fogBottomColor = color;
		Shader.SetGlobalColor(FogBottomColorId, color);
	}

	public void SetFogStart(float start)
	{
		fogStart = start;
		Shader.SetGlobalFloat(FogStartId, start);
	}

	public void SetFogLength(float length)
	{
		fogLength = length;
		Shader.SetGlobalFloat(FogLengthId, length);
	}

	public void SetFogDepthStart(float depthStart)
	{
		fogDepthStart = depthStart;
		Shader.SetGlobalFloat(FogDepthStartId, depthStart);
	}

	public void SetFogDepthLength(float depthLength)
	{
		fogDepthLength = depthLength;
		Shader.SetGlobalFloat(FogDepthLengthId, depthLength);
	}

	public void SetFogDepthOpacity(float depthOpacity)
	{
		fogDepthOpacity = depthOpacity;
		Shader.SetGlobalFloat(FogDepthOpacityId, depthOpacity);
	}

	/// <summary>
	/// Shader keywords set this way are global, so they switch shader variants for every material,
	/// not only this object's.
	/// </summary>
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
