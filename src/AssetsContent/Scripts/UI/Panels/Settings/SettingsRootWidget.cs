/*
 * A settings panel root that forces an immediate layout rebuild of rootRT when shown, and again
 * shortly after hiding.
 */
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace AssetsContent.Scripts.UI.Panels.Settings {
    public class SettingsRootWidget : UIPanel {
        [SerializeField] private RectTransform rootRT;

        public override void ShowPanel(bool showInstance = false) {
            base.ShowPanel();

            LayoutRebuilder.ForceRebuildLayoutImmediate(rootRT);
        }

        public override async void HidePanel(bool hideInstance = false) {
            AwaitHide();

            base.HidePanel();
        }

        private async void AwaitHide() {
            // The un-awaited yield lets HidePanel reach base.HidePanel first, so this rebuild runs
            // on the post-hide layout.
            await Task.Yield();
            LayoutRebuilder.ForceRebuildLayoutImmediate(rootRT);
        }
    }
}
