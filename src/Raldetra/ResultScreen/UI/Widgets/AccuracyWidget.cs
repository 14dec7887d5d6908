/*
 * Shows an accuracy value on a slider and in a formatted text label, either set straight to the
 * end value or counted up over time. After the base ShowWidget call stores the data, ShowWidget
 * either writes the end value at once or starts a coroutine. The coroutine waits, steps frame by
 * frame from zero to the end value, settles on the exact end value, waits again and then clears
 * the stored coroutine handle.
 */
using System;
using System.Collections;
using Raldetra.Core.Ui.Widgets;
using Raldetra.ResultScreen.Configs;
using Raldetra.ResultScreen.UI.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raldetra.ResultScreen.UI.Widgets
{
	public class AccuracyWidget : UiAnimatedWidget<AccuracyData>
	{
		[SerializeField] private Slider m_progressSlider;
		[SerializeField] private TextMeshProUGUI m_progressValueTextMeshProUGUI;
		[SerializeField] private string m_progressValueTextFormat;
				
		[SerializeField] private float m_animationProgressDelay;
		[SerializeField] private float m_animationProgressAfterDelay;
		[SerializeField] private float m_animationProgressDuration;

		[Inject] private ResultScreenConfig m_resultScreenConfig;
		
		/// <summary>
		/// Handle of the running count-up; the finish callback sets it back to null once the
		/// after-delay has passed.
		/// </summary>
		private Coroutine m_animateProgressCoroutine;
		
		public override void ShowWidget(UIPanelData data, bool immediate = false)
		{
			base.ShowWidget(data, immediate);

			if (Data.IsAnimate)
			{
				// The slider shows the end value during the first delay; the coroutine resets it
				// to the start value when that delay ends.
				m_progressSlider.value = Data.EndProgress;
				
				m_animateProgressCoroutine = StartCoroutine(AnimateProgressCoroutine(
					m_animationProgressDelay, 
					m_animationProgressAfterDelay,
					m_animationProgressDuration,
					0f, 
					Data.EndProgress, 
					100f,
					() => { m_animateProgressCoroutine = null; }));
			}
			else
			{
				m_progressSlider.value = Data.EndProgress;
				m_progressValueTextMeshProUGUI.text = string.Format(m_progressValueTextFormat, Data.EndProgress);
			}
		}
		
		private IEnumerator AnimateProgressCoroutine(float delay, float afterDelay, float duration, float from, float to, float max, Action onFinished)
		{
			yield return new WaitForSeconds(delay);

			m_progressSlider.value = from;
			m_progressValueTextMeshProUGUI.text = string.Format(m_progressValueTextFormat, (int) from);
			
			float elapsed = 0.0f;
			while (elapsed < duration)
			{
				elapsed += Time.deltaTime;
				// Rounding keeps the slider and text on whole numbers: counting from 0 to 87 over
				// 2 s, at elapsed 0.5 s Lerp gives 21.75, which is shown as 22. Lerp clamps t, so
				// a last frame that overshoots the duration still yields the end value.
				float value = Mathf.Round(Mathf.Lerp(from, to, elapsed / duration));
				m_progressSlider.value = value;
				m_progressValueTextMeshProUGUI.text = string.Format(m_progressValueTextFormat, (int) value);
				yield return null;
			}
			// Writing the exact end value here also covers a duration of zero or less, where the
			// loop never runs.
			m_progressSlider.value = to;
			m_progressValueTextMeshProUGUI.text = string.Format(m_progressValueTextFormat, (int) to);

			yield return new WaitForSeconds(afterDelay);
			onFinished?.Invoke();
		}
	}
}
