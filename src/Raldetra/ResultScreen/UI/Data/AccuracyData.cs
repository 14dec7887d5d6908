/*
 * Panel data holding start, end and maximum progress values and a flag for whether to animate.
 */
using Modules.Core.Modules.Scripts.UI.Panels;

namespace Raldetra.ResultScreen.UI.Data
{
    public class AccuracyData : UIPanelData
    {
        public float StartProgress { get; set; }
        public float EndProgress { get; set; }
        public float MaxProgress { get; set; }
        public bool IsAnimate { get; set; }
    }
}
