/*
 * Defeat screen that starts hidden, shows the level number when initialized, and on the "no
 * thanks" button hides itself and asks the state manager to restart the level. Its dependencies
 * come through Zenject injection, and the base panel class handles showing and hiding.
 */
using AssetsContent.Scripts.UI.Widgets;
using Raldetra.GameCore.Gameplay;
using Modules.Core.Modules.Scripts.Model.User;
using TMPro;
using UnityEngine;
using Zenject;

namespace AssetsContent.Scripts.UI.Panels {
    public class DefeatPanel : UiPanel<DefeatPanelData> {
        [Header("Components")]
        [SerializeField] 
        private ButtonWidget noThanksButton;
        [SerializeField] 
        private TextMeshProUGUI m_levelText;
        [SerializeField] 
        private string m_levelTextFormat;

        [Inject]
        protected StateManagerProxy StateManagerProxy { get; }
        [Inject]
        protected User User;
        [Inject]
        protected UIManager UiManager { get; }
        private void Awake() {
            // Deactivated in Awake so the panel stays invisible until it is shown.
            gameObject.SetActive(false);
            noThanksButton.OnClick.AddListener(OnNoThanksClick);
        }

        public override void Initialize(UIPanelData data = null) {
            base.Initialize(data);
            
            // CurrentLevelNumber is shown one higher, so a stored value of 0 puts 1 into the
            // format's first placeholder.
            m_levelText.text = string.Format(m_levelTextFormat, User.Data.CurrentLevelNumber + 1);
        }

        private void OnDestroy() {
        }

        public override void ShowPanel(bool showInstance = false) {
            base.ShowPanel(showInstance);
        }

        public override void HidePanel(bool hideInstance = false) {
            base.HidePanel(hideInstance);
        }

        private void OnNoThanksClick() {
            HidePanel();
            StateManagerProxy.OnLevelRestart();
        }
    }
}
