/*
 * Gives the player a key on trigger entry, with sound, pulse and haptic feedback, and announces
 * the pickup through OnKeyObtained.
 */
using System;
using Content.Scripts.BaseCharacters.Player;
using MoreMountains.NiceVibrations;
using UnityEngine;
using Zenject;

public class KeyController : MonoBehaviour {
	public event Action OnKeyObtained = () => { };

	[Inject] private Modules.Core.Modules.Scripts.Audio.IAudioManager m_audioManager;

	private void OnTriggerEnter(Collider other) {
		if (other.tag.Contains("Player")) {
			m_audioManager.PlaySound(SoundType.KeyPickup.ToString());
			other.GetComponentInParent<PlayerController>().ObtainKey();
			OnKeyObtained?.Invoke();
			// Deactivating the key stops further pickups, but the remaining calls in this method
			// still run.
			gameObject.SetActive(false);
			PulseController.Instance.Pulse(CoroutineHost.Instance, 0.075f, 0.15f);
			MMVibrationManager.Haptic(HapticTypes.MediumImpact);
		}
	}
}
