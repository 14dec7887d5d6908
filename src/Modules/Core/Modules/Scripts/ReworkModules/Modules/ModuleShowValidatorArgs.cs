/*
 * Base validator that rejects null or wrongly typed args and hands correctly typed ones to
 * CanShowArgs.
 */
using System.Runtime.InteropServices;

namespace Modules.Core.Modules.Scripts.ReworkModules.Modules {
    public abstract class ModuleShowValidatorArgs<T> : ModuleShowValidator where T : BaseModule.AbstractArgs {
        public override bool CanShow([Optional] BaseModule.AbstractArgs args) => args is T arg && CanShowArgs(arg);

        protected abstract bool CanShowArgs(T args);
    }
}
