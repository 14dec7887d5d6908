/*
 * Widget data holding one settable float target parameter value.
 */
namespace Raldetra.ResultScreen.UI.Data
{
    public class TargetParameterWidgetData : UIPanelData
    {
        public float TargetParameterValue { get; set; }
    }
}
