/*
 * A skin's shop state: locked, unlocked, or currently selected.
 */
namespace AssetsContent.Scripts.UI.Panels.Shop
{
    public enum ESkinStatus
    {
        Locked,
        Unlocked,
        Selected
    }
}
