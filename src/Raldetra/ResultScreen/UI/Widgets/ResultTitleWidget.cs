/*
 * Shows either the win group or the lose group of the result title and plays the matching sound
 * each time the widget is shown.
 */
using Modules.Core.Modules.Scripts.Audio;
using Raldetra.Core.Ui.Widgets;
using Raldetra.ResultScreen.UI.Data;
using UnityEngine;
using Zenject;

namespace Raldetra.ResultScreen.UI.Widgets
{
    public class ResultTitleWidget : UiAnimatedWidget<ResultTitleWidgetData>
    {
        [SerializeField] private RectTransform m_winGroupRectTransform;
        [SerializeField] private RectTransform m_loseGroupRectTransform;

        [Inject] private IAudioManager AudioManager { get; }

        public override void ShowWidget(UIPanelData widgetData = null, bool immediate = false)
        {
            base.ShowWidget(widgetData, immediate);
            var data = (ResultTitleWidgetData) widgetData;
            // The two groups are toggled from one flag, so exactly one of them is active after
            // every show.
            m_winGroupRectTransform.gameObject.SetActive(data.IsWin);
            m_loseGroupRectTransform.gameObject.SetActive(!data.IsWin);
            if (data.IsWin)
                AudioManager.PlaySound(RaldetraResultScreenSfx.Screen.Win, Random.Range(0.9f, 1.1f));
            else
                AudioManager.PlaySound(RaldetraResultScreenSfx.Screen.Lose);
        }
    }
}
