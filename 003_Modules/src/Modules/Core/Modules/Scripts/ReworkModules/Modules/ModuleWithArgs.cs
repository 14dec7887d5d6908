namespace Modules.Core.Modules.Scripts.ReworkModules.Modules {
    public class ModuleWithArgs<T> : Module where T : BaseModule.AbstractArgs {
        public T Args { get; private set; }

        protected override void OnShow() {
            if (IsShowed) { base.OnShow(); }
            Args = (T)LastArgs;
        }

        protected override void OnHide() {
            base.OnHide();
            if (!IsShowed) { Args = null; }
        }

        protected override BaseModule.AbstractArgs CreateDefaultArgs() => CreateDefaultModuleArgs();

        protected virtual T CreateDefaultModuleArgs() => null;
    }
}
