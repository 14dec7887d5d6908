/*
 * Widget data holding a single settable flag that marks a win.
 */
namespace Raldetra.ResultScreen.UI.Data
{
    public class ResultTitleWidgetData : UIPanelData
    {
        public bool IsWin { get; set; }
    }
}
