/*
 * Data classes that carry arguments for the debug and menu UI panels.
 */
using Raldetra.GameCore.Configs;
using UnityEngine;

namespace Raldetra.GameCore.UI.Data
{
    public class DebugPanelData: UIPanelData
    {
        public Animator GameManager { get; set; }
    }
    
    public class MenuPanelData : UIPanelData
    {
        public bool LevelCompleted { get; set; }
    }
}
