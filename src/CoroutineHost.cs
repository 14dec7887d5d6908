/*
 * One object that lives across scenes and runs coroutines for callers that may be switched off
 * right after they start one (a picked-up key hides itself).
 */
using UnityEngine;

public class CoroutineHost : MonoBehaviour {
	private static CoroutineHost s_instance;

	public static CoroutineHost Instance {
		get {
			if (s_instance == null) {
				var host = new GameObject(nameof(CoroutineHost));
				DontDestroyOnLoad(host);
				s_instance = host.AddComponent<CoroutineHost>();
			}

			return s_instance;
		}
	}
}
