/*
 * Coin and crystal currencies are Items that default to not equipable and add nothing else.
 */
namespace Modules.Core.Modules.Scripts.Model.Item.Currency
{
    public abstract class AbstractCurrency : Item
    {
        public override bool IsEquipable { get; set; } = false;
    }

    public class CoinsCurrency : AbstractCurrency
    {
    }

    public class CrystalsCurrency : AbstractCurrency
    {
    }
}
