/*
 * Counts calls toward a target, optionally shown as "count/target" text. It fires m_onComplete
 * once the total reaches the target.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;

public class EventCounter : MonoBehaviour
{
	[SerializeField]
	private int m_countTarget;

	[SerializeField]
	private bool useTMP;

	[SerializeField]
	private TextMeshPro m_text;

	[SerializeField]
	private UnityEvent m_onStart;

	[SerializeField]
	private UnityEvent m_onComplete;

	private int count;

	private void Start()
	{
		m_onStart?.Invoke();
		UpdateText();
	}

	public void AddCount(int amount = 1)
	{
		count += amount;
		UpdateText();

		// This check runs on every call, so each AddCount at or beyond the target fires
		// m_onComplete again until Reset.
		if (count >= m_countTarget)
			m_onComplete?.Invoke();
	}

	public void Reset()
	{
		count = 0;
		UpdateText();
	}

	private void UpdateText()
	{
		if (useTMP)
			m_text.text = $"{count}/{m_countTarget}";
	}
}
