using Raldetra.Core.Audio;
using Raldetra.Core.Ui.Widgets;
using Raldetra.ResultScreen.UI.Data;
using UnityEngine;

namespace Raldetra.ResultScreen.UI.Widgets
{
    public class ResultTitleWidget : UiAnimatedWidget<ResultTitleWidgetData>
    {
        [SerializeField] private RectTransform m_winGroupRectTransform;
        [SerializeField] private RectTransform m_loseGroupRectTransform;

        public override void ShowWidget(UIPanelData widgetData = null, bool immediate = false)
        {
            base.ShowWidget(widgetData, immediate);
            var data = (ResultTitleWidgetData) widgetData;
            if (data.IsWinAnimation)
            {
                m_loseGroupRectTransform.gameObject.SetActive(false);
                AudioController.Sfx.PlayInRandomPitch(RaldetraResultScreenSfx.Screen.Win);
            }
            else
            {
                m_winGroupRectTransform.gameObject.SetActive(false);
                AudioController.Sfx.Play(RaldetraResultScreenSfx.Screen.Lose);
            }
        }
    }
}
