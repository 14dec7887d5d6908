using System.Collections.Generic;
using Content.Scripts.BaseCharacters.Enemy;
using Content.Scripts.BaseCharacters.Player;
using Content.Scripts.Locations.Scripts;
using Content.Scripts.Utils;
using DG.Tweening;
using Modules.Core.Modules.Scripts.Audio;
using MoreMountains.NiceVibrations;
using UnityEngine;
using Zenject;

public class LaserController:ToggleableItemController
{
	[SerializeField,Range(2f,100f)]
	private float m_widthRatio;
	[SerializeField]
	private Vector3 m_shakeStrength;
	[SerializeField]
	private float m_shakeDelay;
	[SerializeField]
	private Transform m_triggersTransform;
	[SerializeField,Header("Frames")]
	private Transform m_leftFrame;
	[SerializeField]
	private Transform m_rightFrame;
	[SerializeField,Header("Laser lines")]
	private List<LaserLine> m_laserLines;
	[SerializeField,Header("Animation curves & Effects")]
	private float m_leftFrameOffset;
	[SerializeField]
	private float m_rightFrameOffset;
	[SerializeField]
	private float m_glowWidth;
	[SerializeField]
	private float m_sparksWidth;
	[SerializeField]
	private float m_electrifiedWidth;
	[SerializeField]
	private float m_triggersWidth;
	[SerializeField,Range(0f,2f)]
	private float m_hapticIntensity;
	[SerializeField,Range(0f,1f)]
	private float m_hapticSharpness;
	[SerializeField]
	private float m_hapticDuration;
	[SerializeField]
	private HapticTypes m_hapticTypeAndroid;
	[SerializeField]
	private bool m_isDisabled;
	private bool m_firstTriggerEntered;
	private bool m_secondTriggerEntered;
	private ContinuousVibrationUtility m_vibrationUtility;
	private bool m_isSoundPlayed;
	[Inject]
	private SignalBus m_signalBus;
	[Inject]
	private IAudioManager m_audioManager;
	
	private void OnValidate()
	{
	}

	private void Awake()
	{
	}
	
	public override void AssignItemToButton(bool isDisabled)
	{
	}
	
	public override void Toggle(bool value)
	{
	}
	
	public void EnableLaserLines(bool value)
	{
	}
	
	private void EnableLine(LaserLine line,bool value)
	{
	}
	
	private void SetLine(LaserLine line)
	{
	}
	
	private void SetFrameOffset(Transform frame,float startOffset)
	{
	}
	
	private void SetGlowParticles(ParticleSystem glowParticles)
	{
	}
	
	private void SetSparkParticles(ParticleSystem sparkParticles)
	{
	}
	
	private void SetElectrifiedParticles(ParticleSystem electrifiedParticles)
	{
	}

	public void FirstTriggerEntered(bool value)
	{
	}
	
	public void SecondTriggerEntered(bool value)
	{
	}

	public void TriggersEntered(Collider other)
	{
	}
	
	private void RotateLaserLines(LaserLine line)
	{
	}
	
	private Vector3 ReturnAngle(Transform laser)
	{
		return default(Vector3);
	}
}
