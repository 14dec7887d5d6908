/*
 * Drives a laser barrier between two frames. Awake shifts the frames by their offsets, then
 * stretches and aims three particle effects per line and a trigger box along the gap between the
 * frames. A button switches the laser through AssignItemToButton and Toggle, and once it is marked
 * disabled it stays off. A hit needs both trigger flags set; it then damages the player by one and
 * shakes the frames with haptics.
 */
using System.Collections.Generic;
using Content.Scripts.BaseCharacters.Enemy;
using Content.Scripts.BaseCharacters.Player;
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
	
	private float LineLength => Vector3.Distance(m_leftFrame.position, m_rightFrame.position);

	/// <summary>
	/// This runs in the editor on inspector changes, so lines are sized from the frames' positions
	/// before Awake applies its offsets.
	/// </summary>
	private void OnValidate()
	{
		m_laserLines.ForEach(SetLine);
	}

	private void Awake()
	{
		m_vibrationUtility = new ContinuousVibrationUtility(m_hapticTypeAndroid, this);
		// The offsets come first because SetLine and the trigger scale both read LineLength from
		// the moved frames.
		SetFrameOffset(m_leftFrame, m_leftFrameOffset);
		SetFrameOffset(m_rightFrame, m_rightFrameOffset);
		m_laserLines.ForEach(SetLine);
		// The box spans the full gap on X, so frames 6 apart give an X scale of 6, while Z takes
		// m_triggersWidth.
		m_triggersTransform.localScale = new Vector3(LineLength, m_triggersTransform.localScale.y, m_triggersWidth);
		EnableLaserLines(!m_isDisabled);
	}
	
	public override void AssignItemToButton(bool isDisabled)
	{
		m_isDisabled = isDisabled;
		EnableLaserLines(!isDisabled);
	}
	
	public override void Toggle(bool value)
	{
		// A laser tied to a disabled button keeps the state that AssignItemToButton gave it.
		if (m_isDisabled)
			return;

		EnableLaserLines(value);
	}
	
	// The laser hurts only while its triggers are on.
	public void EnableLaserLines(bool value)
	{
		foreach (var line in m_laserLines)
			EnableLine(line, value);

		m_triggersTransform.gameObject.SetActive(value);
	}
	
	private void EnableLine(LaserLine line,bool value)
	{
		foreach (var particles in new[] { line.glowParticles, line.sparksParticles, line.electrifiedParticles })
		{
			if (value)
				particles.Play();
			else
				particles.Stop();
		}
	}
	
	private void SetLine(LaserLine line)
	{
		SetGlowParticles(line.glowParticles);
		SetSparkParticles(line.sparksParticles);
		SetElectrifiedParticles(line.electrifiedParticles);
		RotateLaserLines(line);
	}
	
	private void SetFrameOffset(Transform frame,float startOffset)
	{
		// Moves the frame along world X only, by the signed offset.
		frame.position = new Vector3(frame.position.x + startOffset, frame.position.y, frame.position.z);
	}
	
	// Each effect stretches along the line, m_widthRatio units of line to one unit of scale.
	private void SetGlowParticles(ParticleSystem glowParticles)
	{
		glowParticles.transform.localScale = new Vector3(m_glowWidth, m_glowWidth, LineLength / m_widthRatio);
	}
	
	private void SetSparkParticles(ParticleSystem sparkParticles)
	{
		sparkParticles.transform.localScale = new Vector3(m_sparksWidth, m_sparksWidth, LineLength / m_widthRatio);
	}
	
	private void SetElectrifiedParticles(ParticleSystem electrifiedParticles)
	{
		electrifiedParticles.transform.localScale = new Vector3(m_electrifiedWidth, m_electrifiedWidth, LineLength / m_widthRatio);
	}

	public void FirstTriggerEntered(bool value)
	{
		// TriggersEntered counts a hit only while this flag and the second one are both true.
		m_firstTriggerEntered = value;
	}
	
	public void SecondTriggerEntered(bool value)
	{
		m_secondTriggerEntered = value;
	}

	// A player inside both triggers has crossed the beam: one hit, a shake, haptics and the sound once.
	public void TriggersEntered(Collider other)
	{
		if (!m_firstTriggerEntered || !m_secondTriggerEntered || !other.TryGetComponent(out PlayerController player))
			return;

		// Every qualifying call deals one point of damage, unlike the sound below, which plays
		// only once per laser.
		player.DamagePlayer(1, name);
		m_leftFrame.DOShakePosition(m_hapticDuration, m_shakeStrength).SetDelay(m_shakeDelay);
		m_rightFrame.DOShakePosition(m_hapticDuration, m_shakeStrength).SetDelay(m_shakeDelay);
		m_vibrationUtility.Play();
		// The vibration stops after the same duration as the shake; SetLink ties the delayed call
		// to this object, so the call is killed when the object is destroyed.
		DOVirtual.DelayedCall(m_hapticDuration, m_vibrationUtility.Stop).SetLink(gameObject);

		if (!m_isSoundPlayed)
		{
			m_isSoundPlayed = true;
			m_audioManager.PlaySound("Laser");
		}
	}
	
	private void RotateLaserLines(LaserLine line)
	{
		foreach (var particles in new[] { line.glowParticles, line.sparksParticles, line.electrifiedParticles })
			particles.transform.eulerAngles = ReturnAngle(particles.transform);
	}
	
	// The angle that turns a line from its place towards the right frame.
	private Vector3 ReturnAngle(Transform laser)
	{
		return Quaternion.LookRotation(m_rightFrame.position - laser.position, Vector3.up).eulerAngles;
	}
}
