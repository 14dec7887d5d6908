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
	}

	public void AddCount(int i = 1)
	{
	}

	public void Reset()
	{
	}
}
