/*
 * Enumerates the two cost kinds a CostData can carry: Money and Ads.
 */
namespace AssetsContent.Scripts.Game.Skins
{
    public enum CostType
    {
        Money,
        Ads
    }
}
