/*
 * UI counterparts that mirror a Module's visibility, enabled and control-lock state into their
 * panel data. They reapply it whenever the module's shown or loading state changes or the panel
 * finishes showing.
 */
using Modules.Core.Modules.Scripts.ReworkModules.Modules;
using Modules.Core.Modules.Scripts.ReworkModules.View;
using Zenject;

namespace Modules.Core.Modules.Scripts.ReworkModules.Ui {
    public class ModuleUi<TModule> : DependedUi<TModule, Module> where TModule : Module {
        protected TModule Module => DependObject;

        protected override void OnInit() {
            base.OnInit();
            Module.IsShowedChanged += OnShowed;
            Module.IsLoadingChanged += OnLoading;
        }

        private void OnLoading(bool isLoading) {
            UiManager.ApplyPanelData(CreatePanelData());
        }

        private void OnShowed(bool isShowed) {
            // Shows or hides this UI only when it differs from the module, then refreshes the
            // panel.
            if (isShowed != IsShowed.Value) { if (isShowed) Show(); else Hide(); }
            UiManager.ApplyPanelData(CreatePanelData());
        }

        protected override UIPanelData CreatePanelData() {
            var data = base.CreatePanelData();
            // Example: an enabled module that locks controls gives IsEnabled false and
            // IsBlockCanvas true.
            data.IsEnabled = Module.IsEnabled && !Module.IsControlsIsLocker;
            data.IsVisible = Module.IsShowed.Value;
            data.IsBlockCanvas = Module.IsControlsIsLocker;
            return data;
        }

        protected override void OnUILoaded(bool result) {
            base.OnUILoaded(result);
        }

        protected override void OnUIShowed() {
            base.OnUIShowed();
            UiManager.ApplyPanelData(CreatePanelData());
        }
    }

    public class ModuleUiWithArgs<TModule, TShowArgs> : ModuleUi<TModule>
        where TModule : ModuleWithArgs<TShowArgs> where TShowArgs : BaseModule.AbstractArgs {
        protected TShowArgs Args => Module.Args;

        protected override UIPanelData CreatePanelData() {
            var data = base.CreatePanelData();
            // Replaces the base value: enabled only when Args exists and is not blocked, whatever
            // the module's own flags.
            data.IsEnabled = Module.Args is { IsBlock: false };
            return data;
        }
    }
}
