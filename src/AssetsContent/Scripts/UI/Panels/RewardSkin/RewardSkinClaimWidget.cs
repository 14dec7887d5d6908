/*
 * A UI animated widget for claiming a reward skin; its show and hide overrides only pass their
 * arguments to UiAnimatedWidget, so it behaves exactly like its base class.
 */
using AssetsContent.Scripts.Game.Skins;
using AssetsContent.Scripts.UI.Widgets;
using Raldetra.Core.Ui.Widgets;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using SkinsConfig = AssetsContent.Scripts.Game.Skins.SkinsConfig;

namespace AssetsContent.Scripts.UI.Panels.RewardSkin {
    public class RewardSkinClaimWidget : UiAnimatedWidget {
        public override void ShowWidget(UIPanelData widgetData = null, bool immediate = false) {
            base.ShowWidget(widgetData, immediate);
        }

        public override void HideWidget(bool immediate = false) {
            base.HideWidget(immediate);
        }
    }
}
