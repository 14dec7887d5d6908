/*
 * Panel data carrying a return-to-menu callback as a public delegate field.
 */
using System;
namespace Raldetra.ResultScreen.UI.Data
{
    public class LosePanelData : UIPanelData
    {
        public Action EventReturnToMenu;
    }
}
