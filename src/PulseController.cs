/*
 * A short hit-stop for pickups and doors: game time runs at the given scale for the given
 * real-time duration, then at normal speed again.
 */
using System.Collections;
using UnityEngine;

public class PulseController {
	public static PulseController Instance { get; } = new PulseController();

	public void Pulse(MonoBehaviour host, float duration, float timeScale) {
		host.StartCoroutine(PulseRoutine(duration, timeScale));
	}

	private IEnumerator PulseRoutine(float duration, float timeScale) {
		Time.timeScale = timeScale;
		yield return new WaitForSecondsRealtime(duration);
		Time.timeScale = 1f;
	}
}
