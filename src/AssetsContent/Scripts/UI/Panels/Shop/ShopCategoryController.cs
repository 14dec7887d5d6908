/*
 * Builds and refreshes one shop category. Generate creates one item per data entry under the
 * container and passes each item's click on with this category's skin type and the item id.
 * UpdateData reuses those items by index, and DeInitialize destroys them. Generate must therefore
 * run before UpdateData or UpdatePosition.
 */
using System;
using AssetsContent.Scripts.Game.Skins;
using UnityEngine;
using UnityEngine.UI;

namespace AssetsContent.Scripts.UI.Panels.Shop {
    public class ShopCategoryController : MonoBehaviour {
        [SerializeField] private ESkinType skinType;
        [SerializeField] private RectTransform itemsContainer;
        [SerializeField] private ShopItemController itemPrefab;
        [SerializeField] private ScrollRect scrollRect;
        private ShopItemController[] itemControllers;
        private ShopItemData[] currentData;

        public event Action<ESkinType, string> OnItemClicked;

        public void Generate(ShopItemData[] data) {
            currentData = data;

            // Generate items
            itemControllers = new ShopItemController[data.Length];

            for (int i = 0; i < data.Length; i++) {
                ShopItemData itemData = data[i];
                ShopItemController item = Instantiate(itemPrefab, itemsContainer);
                item.name = itemData.ShopItemId;
                item.OnClick      += ItemClicked;
                item.UpdateData(itemData);
                itemControllers[i] =  item;
            }
        }

        /// <summary>
        /// Entries are matched to existing items by position, so the data must not be longer than
        /// the array given to Generate, or the indexing throws.
        /// </summary>
        public void UpdateData(ShopItemData[] data) {
            currentData = data;
            for (int i = 0; i < data.Length; i++) {
                ShopItemData itemData = data[i];
                ShopItemController item = itemControllers[i];

                item.UpdateData(itemData);
            }
        }

        public void UpdatePosition() {
            int rangeId = 0;
            for (int i = 0; i < currentData.Length; i++) {
                // The first Selected entry wins; when nothing is selected the index stays 0.
                if (currentData[i].Status == ESkinStatus.Selected) {
                    rangeId = i;
                    break;
                }
            }

            rangeId = Mathf.Max(Mathf.Min(rangeId, currentData.Length), 0);
            float vertRange = Mathf.Lerp(1, 0, (float)rangeId / currentData.Length);
            Debug.Log($"{rangeId} / {vertRange}");
            // The list is always scrolled to the top, since 1 is the upper end of ScrollRect's
            // normalized range.
            scrollRect.verticalNormalizedPosition = 1;
        }

        public void DeInitialize() {
            // The empty-array fallback lets this run before Generate, or twice in a row, without
            // failing.
            foreach (var item in itemControllers ?? new ShopItemController[0]) {
                Destroy(item.gameObject);
            }
            itemControllers = null;
        }

        private void ItemClicked(string id) {
            OnItemClicked?.Invoke(skinType, id);
        }
    }
}
