/*
 * Widget data holding a single settable level number.
 */
namespace Raldetra.ResultScreen.UI.Data
{
    public class ResultLevelWidgetData : UIPanelData
    {
        public int LevelNumber { get; set; }
    }
}
