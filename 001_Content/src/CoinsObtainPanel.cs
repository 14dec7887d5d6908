using System.Collections;
using Content.Scripts.Signals;
using DG.Tweening;
using Raldetra.GameCore.Model;
using TMPro;
using UnityEngine;
using Zenject;

public class CoinsObtainPanel : MonoBehaviour
{
	[SerializeField]
	private TextMeshPro m_coinsText;

	[SerializeField]
	private float m_delay;

	[SerializeField]
	private float m_hideTimerDuration;

	[SerializeField]
	private float m_changeTextPeriod;

	[SerializeField]
	[Header("Animations")]
	private float m_showingDuration;

	[SerializeField]
	private Ease m_showingEase;

	[SerializeField]
	private float m_hidingDuration;

	[SerializeField]
	private Ease m_hidingEase;

	private int m_startValue;

	private int m_endValue;

	private bool m_isTimerStarted;

	private float m_timerValue;

	private float currentDelay;

	private Tween m_tweenSequence;

	private Coroutine m_updateValueCoroutine;

	private Coroutine m_timerCoroutine;

	private Coroutine m_delayCoroutine;

	[Inject]
	protected SignalBus m_signalBus;

	[Inject]
	private CustomGameConfig m_customGameConfig;

	private bool delayExpired
	{
		get
		{
			return false;
		}
	}

	private void Start()
	{
	}

	private void OnDestroy()
	{
	}

	private void UpdateValue(PlayerGetIncome obj)
	{
	}

	private IEnumerator DelayCoroutine()
	{
		return null;
	}

	private IEnumerator UpdateValueCoroutine()
	{
		return null;
	}

	private IEnumerator TimerCoroutine()
	{
		return null;
	}

	private void ShowText(bool value)
	{
	}

	private void ClearValues()
	{
	}
}
