/*
 * Shows one shop item from its data and raises OnClick with the item's Id when its button is
 * pressed; the listener is added in Awake and removed in OnDestroy.
 */
using System;
using AssetsContent.Scripts.Game.Skins;
using UnityEngine;
using UnityEngine.UI;

namespace AssetsContent.Scripts.UI.Panels.Shop {
    public class ShopItemController : MonoBehaviour {
        [SerializeField] private Button button;
        [SerializeField] private Image selectImg;
        [SerializeField] private Image backImg;
        [SerializeField] private Image itemIcon;
        [SerializeField] private Image lockedIcon;
        [SerializeField] private Image darkBack;
        private ShopItemData currentData;

        public event Action<string> OnClick;

        private void Awake() {
            button.onClick.AddListener(ProcessClick);
        }

        private void OnDestroy() {
            button.onClick.RemoveListener(ProcessClick);
        }

        public void UpdateData(ShopItemData data) {
            currentData = data;

            backImg.sprite     = data.BackIcon;
            itemIcon.sprite    = data.EquipmentIcon;
            // Locked shows the lock icon and the dark backing, Unlocked shows only the dark
            // backing, and Selected shows only the selection frame.
            lockedIcon.enabled = data.Status == ESkinStatus.Locked;
            darkBack.enabled   = data.Status == ESkinStatus.Locked || data.Status == ESkinStatus.Unlocked;
            selectImg.enabled  = data.Status == ESkinStatus.Selected;
        }

        private void ProcessClick() {
            // Reports the Id of the data last passed to UpdateData.
            OnClick?.Invoke(currentData.Id);
        }
    }
}
