/*
 * Writes the target parameter value into a text field through a format string set in the inspector
 * when the widget is shown.
 */
using Raldetra.Core.Ui.Widgets;
using Raldetra.ResultScreen.UI.Data;
using TMPro;
using UnityEngine;
using Zenject;

namespace Raldetra.ResultScreen.UI.Widgets
{
    public class TargetParameterWidget : UiAnimatedWidget<TargetParameterWidgetData>
    {
        [SerializeField] private TextMeshProUGUI m_targetParameterValueText;
        [SerializeField] private string m_targetParameterValueFormat;

        public override void ShowWidget(UIPanelData data = null, bool immediate = false)
        {
            base.ShowWidget(data, immediate);
            var widgetData = (TargetParameterWidgetData) data;
            // The value is passed as the only format argument, so the format string should refer
            // to it as {0}.
            m_targetParameterValueText.text = string.Format(m_targetParameterValueFormat, widgetData.TargetParameterValue);
        }
    }
}
