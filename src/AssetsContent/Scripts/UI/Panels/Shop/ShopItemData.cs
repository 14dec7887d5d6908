/*
 * Builds a shop entry from a skin config and its status. A missing Info leaves the name and icon
 * null and the price zero.
 */
using AssetsContent.Scripts.Game.Skins;
using UnityEngine;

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
        public ESkinStatus Status;

        public string Id => ShopItemId;
        public Sprite BackIcon => null;
        public Sprite EquipmentIcon => SkinIconData?.Icon;

        public ShopItemData(SkinConfig config, ESkinStatus status)
        {
            ShopItemId = config.Id;
            ShopItemName = config.Info?.Name;
            // Only Selected counts as equipped, while any status other than Locked counts as
            // unlocked, so a selected skin is also unlocked.
            Equipped = status == ESkinStatus.Selected;
            Unlocked = status != ESkinStatus.Locked;
            Price = config.Info?.Price ?? 0;
            SkinIconData = config.Info?.IconData;
            Status = status;
        }
    }
}
