/*
 * A shop tab button: clicks are forwarded through OnClicked, and SetActive switches the tab's
 * colours, back sprite and parent between the active and inactive roots.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace AssetsContent.Scripts.UI.Panels.Shop {
    public class ShopTabController : MonoBehaviour {
        public event Action OnClicked;

        [SerializeField] private Button button;

        [SerializeField] private RectTransform tab;
        [SerializeField] private RectTransform activeTabRoot;
        [SerializeField] private RectTransform inactiveTabRoot;

        [SerializeField] private Image categoryIcon;
        [SerializeField] private Image backImage;
        [SerializeField] private TextMeshProUGUI categoryText;

        [SerializeField] private Color activeColor;
        [SerializeField] private Color inactiveColor;

        [SerializeField] private Sprite activeSprite;
        [SerializeField] private Sprite inactiveSprite;

        private void Awake() {
            button.onClick.AddListener(ProcessClick);
        }

        private void OnDestroy() {
            button.onClick.RemoveListener(ProcessClick);
        }

        public void SetActive(bool isActive) {
            categoryIcon.color = isActive ? activeColor : inactiveColor;
            categoryText.color = isActive ? activeColor : inactiveColor;
            // Passing false keeps the tab's local layout values instead of its world position when
            // it moves roots.
            tab.SetParent(isActive ? activeTabRoot : inactiveTabRoot, false);
            backImage.sprite = isActive ? activeSprite : inactiveSprite;
            // Resizes the image to the new sprite, since the active and inactive sprites can
            // differ in size.
            backImage.SetNativeSize();
        }

        private void ProcessClick() {
            OnClicked?.Invoke();
        }
    }
}
