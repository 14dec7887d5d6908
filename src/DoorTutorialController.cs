/*
 * Shows a hint when the tutorial key is picked up and hides it when the door on the same object
 * opens.
 */
using UnityEngine;

public class DoorTutorialController : MonoBehaviour {
	private DoorController m_doorController;
	[SerializeField] private bool m_isTutorialDoor;

	public KeyController m_tutorialKey;
	public GameObject m_tutorialHint;

	private void Awake() {
		m_doorController = GetComponent<DoorController>();

		// Subscribes only for tutorial doors that have a DoorController beside them. In that case
		// m_tutorialKey and m_tutorialHint must be assigned.
		if (m_isTutorialDoor && m_doorController != null) {
			m_tutorialKey.OnKeyObtained += ShowTutorialHint;
			m_doorController.OnDoorOpened += HideTutorialHint;
		}
	}

	private void ShowTutorialHint() {
		m_tutorialHint.SetActive(true);
	}

	private void HideTutorialHint() {
		m_tutorialHint.SetActive(false);
	}
}
