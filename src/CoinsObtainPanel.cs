/*
 * Shows a floating "+N" coin counter in response to income signals. Each PlayerGetIncome adds its
 * configured coin amount to a target and restarts a hide timer. If no count is already running, it
 * also starts a delay, after which the displayed number climbs by one each period toward the
 * target. When the timer runs out without new income, the text shrinks away, and ClearValues stops
 * every coroutine and zeroes the state.
 */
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
			return currentDelay >= m_delay;
		}
	}

	private void Start()
	{
		ClearValues();
		m_signalBus.Subscribe<PlayerGetIncome>(UpdateValue);
	}

	private void OnDestroy()
	{
		m_signalBus.TryUnsubscribe<PlayerGetIncome>(UpdateValue);
	}

	private void UpdateValue(PlayerGetIncome obj)
	{
		// m_endValue accumulates across signals, while m_startValue is the number currently
		// displayed.
		m_endValue += m_customGameConfig.GetCoinsCount(obj.IncomeType);
		// The panel stays up as long as income keeps arriving within m_hideTimerDuration.
		m_timerValue = 0f;
		if (!m_isTimerStarted)
		{
			ShowText(true);
			m_timerCoroutine = StartCoroutine(TimerCoroutine());
		}
		// Income that arrives during the delay or the count-up is absorbed by the running loop,
		// which rereads m_endValue on each step. For example, counting toward 3 at 1, then +2,
		// continues on to 5.
		if (m_delayCoroutine == null && m_updateValueCoroutine == null)
		{
			m_delayCoroutine = StartCoroutine(DelayCoroutine());
		}
	}

	private IEnumerator DelayCoroutine()
	{
		currentDelay = 0f;
		while (!delayExpired)
		{
			currentDelay += Time.deltaTime;
			yield return null;
		}
		m_delayCoroutine = null;
		m_updateValueCoroutine = StartCoroutine(UpdateValueCoroutine());
	}

	private IEnumerator UpdateValueCoroutine()
	{
		while (m_startValue < m_endValue)
		{
			m_startValue++;
			m_coinsText.text = "+" + m_startValue;
			yield return new WaitForSeconds(m_changeTextPeriod);
		}
		// Once the count has caught up, the next income waits through a fresh delay before
		// counting resumes.
		m_updateValueCoroutine = null;
	}

	private IEnumerator TimerCoroutine()
	{
		m_isTimerStarted = true;
		while (m_timerValue < m_hideTimerDuration)
		{
			m_timerValue += Time.deltaTime;
			yield return null;
		}
		m_isTimerStarted = false;
		m_timerCoroutine = null;
		ShowText(false);
	}

	private void ShowText(bool value)
	{
		// Killing the previous tween matters when income arrives during the hide. Otherwise that
		// tween's ClearValues would later wipe the newly shown count.
		m_tweenSequence?.Kill();
		Transform textTransform = m_coinsText.transform;
		if (value)
		{
			// The popup starts from the count reached so far, which is 0 after a reset.
			m_coinsText.text = "+" + m_startValue;
			textTransform.localScale = Vector3.zero;
			m_coinsText.gameObject.SetActive(true);
			m_tweenSequence = textTransform.DOScale(1f, m_showingDuration).SetEase(m_showingEase);
			return;
		}
		m_tweenSequence = textTransform.DOScale(0f, m_hidingDuration).SetEase(m_hidingEase).OnComplete(ClearValues);
	}

	private void ClearValues()
	{
		// StopAllCoroutines halts the delay, count and timer loops, so their handles are nulled to
		// match.
		StopAllCoroutines();
		m_delayCoroutine = null;
		m_updateValueCoroutine = null;
		m_timerCoroutine = null;
		m_isTimerStarted = false;
		m_startValue = 0;
		m_endValue = 0;
		m_timerValue = 0f;
		currentDelay = 0f;
		m_coinsText.gameObject.SetActive(false);
	}
}
