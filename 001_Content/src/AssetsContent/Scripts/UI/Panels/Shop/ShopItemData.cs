using AssetsContent.Scripts.Game.Skins;

namespace AssetsContent.Scripts.UI.Panels.Shop
{
    public class ShopItemData
    {
        public string ShopItemId;
        public string ShopItemName;
        public bool Equipped;
        public bool Unlocked;
        public int Price;
        public SkinIconData SkinIconData;
    }
}
