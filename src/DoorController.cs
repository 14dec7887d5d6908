/*
 * Keeps a door locked until the player arrives with a key, then opens it. OnValidate keeps the
 * lock, particles, NavMeshObstacle and hinge limits in step with m_isLocked. At runtime, a locked
 * trigger either spends the player's key and calls UnlockDoor, or replays the locked feedback.
 * UnlockDoor plays sound and pulse, clears the lock and raises OnDoorOpened for subscribers.
 */
using System;
using Content.Scripts.BaseCharacters.Player;
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityEngine.AI;
using Zenject;

public class DoorController : MonoBehaviour {
	[SerializeField] private GameObject m_lock;
	[SerializeField] private HingeJoint m_leftDoor;
	[SerializeField] private HingeJoint m_rightDoor;
	[SerializeField] private NavMeshObstacle m_navMeshObstacle;
	[SerializeField] private ParticleSystem m_lockParticles;
	[SerializeField] private float m_minLimit;
	[SerializeField] private float m_maxLimit;
	[SerializeField] private bool m_isLocked;
	[SerializeField] private DoorState m_doorState;
	[Inject] private Modules.Core.Modules.Scripts.Audio.IAudioManager m_audioManager;

	/// <summary>
	/// Starts with an empty handler, so the event is not null when nothing has subscribed.
	/// </summary>
	public event Action OnDoorOpened = () => { };

	private void OnValidate() {
		UpdateDoor();
	}

	private void OnTriggerEnter(Collider other) {
		// Acts only while locked, so entries after UnlockDoor do nothing.
		if (other.tag.Contains("Player") && m_isLocked) {
			var player = other.GetComponentInParent<PlayerController>();

			if (player.HasKey) {
				player.UseKey();
				UnlockDoor();
				return;
			}

			PulseController.Instance.Pulse(CoroutineHost.Instance, 0.075f, 0.15f);
			// Passing isValidate as true forces the particle object active before the particles
			// replay.
			LockDoor(true, true);
			m_lockParticles.Play();
			MMVibrationManager.Haptic(HapticTypes.MediumImpact);
		}
	}

	private void UpdateDoor() {
		LockDoor(m_isLocked);
	}

	/// <summary>
	/// With value true, the NavMesh is blocked and the lock and doors are shown with the configured
	/// hinge limits. With false, they are hidden and the limits are zeroed. The particle object's
	/// active state follows value, except that isValidate true always activates it.
	/// </summary>
	private void LockDoor(bool value, bool isValidate = false) {
		m_lock.gameObject.SetActive(value);
		m_isLocked = value;
		m_navMeshObstacle.enabled = value;
		m_lockParticles.gameObject.SetActive(!isValidate ? value : isValidate);

		if (value) {
			m_lockParticles.Play();
		}

		switch (m_doorState) {
			case DoorState.Left:
				m_leftDoor.gameObject.SetActive(value);

				SetJointLimits(m_leftDoor, value ? m_minLimit : 0, value ? m_maxLimit : 0);
				break;
			case DoorState.Right:
				m_rightDoor.gameObject.SetActive(value);

				SetJointLimits(m_rightDoor, value ? m_minLimit : 0, value ? m_maxLimit : 0);
				break;
			case DoorState.LeftRight:
				m_leftDoor.gameObject.SetActive(value);
				m_rightDoor.gameObject.SetActive(value);

				// Both leaves open between 0 and m_maxLimit, mirrored. For example, m_maxLimit 90
				// gives the left leaf min 0 and max 90, and the right leaf min 0 and max -90.
				SetJointLimits(m_leftDoor, 0, value ? m_maxLimit : 0);
				SetJointLimits(m_rightDoor, 0, value ? -m_maxLimit : 0);

				break;
			default:
				// Any DoorState other than the three handled values throws.
				throw new ArgumentOutOfRangeException();
		}
	}

	/// <summary>
	/// JointLimits is a struct, so the copy is edited and then assigned back so the change reaches
	/// the joint.
	/// </summary>
	private void SetJointLimits(HingeJoint joint, float minLimit, float maxLimit) {
		var limits = joint.limits;

		limits.min = minLimit;
		limits.max = maxLimit;

		joint.limits = limits;
	}

	public void UnlockDoor() {
		m_audioManager.PlaySound(SoundType.DoorOpen.ToString());
		PulseController.Instance.Pulse(CoroutineHost.Instance, 0.075f, 0.15f);
		LockDoor(false);
		OnDoorOpened?.Invoke();
	}
}
