/*
 * Counts down from the seconds in its data, updating a two-decimal text and an optional fill image
 * every frame, then raises EventTimerFinished. Showing again restarts the countdown; hiding stops
 * it before the event can fire.
 */
using System.Collections;
using Raldetra.ResultScreen.UI.Data;
using Raldetra.Core.Ui.Widgets;
using Modules.Core.Modules.Scripts.UI.Panels;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Raldetra.ResultScreen.UI.Widgets
{
  public class TimerWidget : UiAnimatedWidget<TimerWidgetData>
  {
    [SerializeField] private TextMeshProUGUI m_timeText;
    [SerializeField] private Image m_progressImage;

    private Coroutine m_timerCoroutine;

    public override void ShowWidget(UIPanelData data = null, bool immediate = false)
    {
      base.ShowWidget(data, immediate);
      // Stopping the old coroutine keeps a repeated show from running two countdowns.
      if (m_timerCoroutine != null)
        StopCoroutine(m_timerCoroutine);
      
      m_timerCoroutine = StartCoroutine(TimerCoroutine(ParsedData.Seconds));
    }

    public override void HideWidget(bool immediate = false)
    {
      if (m_timerCoroutine != null)
        StopCoroutine(m_timerCoroutine);
      m_timerCoroutine = null;
      base.HideWidget(immediate);
    }

    private IEnumerator TimerCoroutine(float seconds)
    {
      float currentTime = seconds;

      // With zero or negative seconds the loop is skipped and the finish event fires without
      // waiting a frame; otherwise the last frame can show a small negative value such as -0.01.
      while (currentTime > 0.0f)
      {
        currentTime -= Time.deltaTime;
        m_timeText.text = $"{currentTime:F2}";
        
        if(m_progressImage != null)
          m_progressImage.fillAmount = currentTime / seconds;
        
        yield return null;
      }

      m_timerCoroutine = null;
      ParsedData.EventTimerFinished?.Invoke(this);
    }
  }
}
