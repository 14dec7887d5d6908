/*
 * Relays trigger contacts: entering raises the entry event, then passes the other collider to the
 * laser controller; exiting raises only the exit event.
 */
using UnityEngine;
using UnityEngine.Events;

public class LaserCollider : MonoBehaviour {
	[SerializeField]
	private UnityEvent m_triggerEnter;
	[SerializeField]
	private UnityEvent m_triggerExit;
	[SerializeField]
	private LaserController m_laserController;
	private void OnTriggerEnter(Collider other) {
		m_triggerEnter?.Invoke();
		// The controller isn't null-checked, so it must be assigned.
		m_laserController.TriggersEntered(other);
	}
	private void OnTriggerExit(Collider other) {
		m_triggerExit?.Invoke();
	}
}
