/*
 * Outcomes a shop window action can report, with Success fixed at zero.
 */
namespace AssetsContent.Scripts.UI.Panels.Shop
{
    public enum EShopWindowResultType
    {
        Success = 0,
        NoMoney,
        NoAvailable,
        None,
        NoSkins,
    }
}
