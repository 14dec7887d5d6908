/*
 * Hides the tutorial hand on the first FingerDown signal with a light haptic pulse, then drops its
 * subscription.
 */
using Content.Scripts.Signals;
using MoreMountains.NiceVibrations;
using UnityEngine;
using Zenject;

public class HandTutorial : MonoBehaviour
{
	[Inject]
	private SignalBus m_signalBus;

	// The hand shows until the first touch of the joystick.
	private void Awake()
	{
		m_signalBus.Subscribe<FingerDown>(DisableTutorial);
	}

	private void DisableTutorial()
	{
		MMVibrationManager.Haptic(HapticTypes.LightImpact);
		gameObject.SetActive(false);
		// Unsubscribing here makes the reaction one-shot. OnDestroy uses TryUnsubscribe because
		// the handler may already be removed.
		m_signalBus.TryUnsubscribe<FingerDown>(DisableTutorial);
	}

	private void OnDestroy()
	{
		m_signalBus.TryUnsubscribe<FingerDown>(DisableTutorial);
	}
}
