/*
 * Module exposing its show args typed as T, captured on show and cleared once hidden.
 */
namespace Modules.Core.Modules.Scripts.ReworkModules.Modules {
    public class ModuleWithArgs<T> : Module where T : BaseModule.AbstractArgs {
        public T Args { get; private set; }

        protected override void OnShow() {
            // Set before base show so its steps see it; args of another type throw here.
            Args = (T)BaseArgs;
            base.OnShow();
        }

        protected override void OnHide() {
            base.OnHide();
            if (!IsShowed.Value) { Args = null; }
        }

        protected override BaseModule.AbstractArgs CreateDefaultArgs() => CreateDefaultModuleArgs();

        protected virtual T CreateDefaultModuleArgs() => null;
    }
}
