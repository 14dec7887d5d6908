/*
 * An empty class: an instance carries no data beyond its type.
 */
namespace Content.Scripts.UI.Panels.UpgradePanel
{
    public class OpenUpgradePanelSignal
    {
    }
}
