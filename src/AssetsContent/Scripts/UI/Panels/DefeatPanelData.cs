/*
 * Panel data for the defeat panel, adding nothing to UIPanelData.
 */
namespace AssetsContent.Scripts.UI.Panels {
    public class DefeatPanelData : UIPanelData {
    }
}
