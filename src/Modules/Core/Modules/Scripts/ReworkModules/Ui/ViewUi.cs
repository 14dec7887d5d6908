/*
 * UI bound to a module view instead of the module, reaching the module through the view's
 * CurrentModule and, in the args variant, the view's Args.
 */
using System.Runtime.CompilerServices;
using Modules.Core.Modules.Scripts.ReworkModules.Modules;
using Modules.Core.Modules.Scripts.ReworkModules.View;

namespace Modules.Core.Modules.Scripts.ReworkModules.Ui {
    public class ViewUi<TView, TModule> : DependedUi<TView, ModuleViewBase>
        where TView : ModuleView<TModule> where TModule : Module {
        public TView View => DependObject;
        public TModule Module => View.CurrentModule;

        protected override void OnInit() {
            base.OnInit();
            View.IsShowedChanged += OnShowed;
        }

        /// <summary>
        /// Only refreshes panel data; unlike ModuleUi it never calls Show or Hide itself.
        /// </summary>
        private void OnShowed(bool isShowed) {
            UiManager.ApplyPanelData(CreatePanelData());
        }
    }

    public class ViewUiWithArgs<TView, TModule, TShowArgs> : ViewUi<TView, TModule>
        where TView : ModuleViewWithArgs<TModule, TShowArgs> where TModule : ModuleWithArgs<TShowArgs>
        where TShowArgs : BaseModule.AbstractArgs {
        protected TShowArgs Args => View.Args;
    }
}
