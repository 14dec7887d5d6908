/*
 * Widget data giving the total and active star counts, plus a flag for whether to animate.
 */
namespace Raldetra.ResultScreen.UI.Data
{
    public class StarsWidgetData : UIPanelData
    {
        public int AllStarsCount { get; set; }
        public int ActiveStarsCount { get; set; }
        public bool IsAnimate { get; set; }
    }
}
