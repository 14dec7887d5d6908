/*
 * Opens the shop panel through the injected UIManager whenever the serialized button is clicked;
 * the listener is added in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace AssetsContent.Scripts.UI.Panels.Shop {
    public class ShopButton : MonoBehaviour {
        [SerializeField] private Button m_button;
        [Inject] private UIManager m_uiManager;

        private void Awake() {
            m_button.onClick.AddListener(OnClick);
        }

        private void OnClick() {
            m_uiManager.ShowPanel(UIPanels.ShopPanel);
        }
    }
}
