/*
 * Writes the level number into a text field through a format string set in the inspector when the
 * widget is shown.
 */
using Raldetra.Core.Ui.Widgets;
using Raldetra.ResultScreen.UI.Data;
using TMPro;
using UnityEngine;
using Zenject;

namespace Raldetra.ResultScreen.UI.Widgets
{
    public class ResultLevelWidget : UiAnimatedWidget<ResultLevelWidgetData>
    {
        [SerializeField] private TextMeshProUGUI m_levelText;

        [SerializeField] private string m_levelTextFormat;

        public override void ShowWidget(UIPanelData widgetData = null, bool immediate = false)
        {
            base.ShowWidget(widgetData, immediate);
            var data = (ResultLevelWidgetData) widgetData;
            // For example, a format of "Level {0}" with LevelNumber 12 gives "Level 12".
            m_levelText.text = string.Format(m_levelTextFormat, data.LevelNumber);
        }
    }
}
