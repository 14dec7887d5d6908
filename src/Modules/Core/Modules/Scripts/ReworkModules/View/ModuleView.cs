/*
 * A view that follows a module: it knows the module it shows and, with args, the module's args.
 */
using System;
using Modules.Core.Modules.Scripts.ReworkModules.Modules;
using Zenject;

namespace Modules.Core.Modules.Scripts.ReworkModules.View
{
    public abstract class ModuleViewBase : BaseModule
    {
        protected override Type BaseClass => GetType();

        protected override void OnBindingInherited(FromBinderNonGeneric bindingInherited)
        {
        }
    }

    public class ModuleView<TModule> : ModuleViewBase where TModule : Module
    {
        [Inject] public TModule CurrentModule { get; }
    }

    public class ModuleViewWithArgs<TModule, TArgs> : ModuleView<TModule>
        where TModule : ModuleWithArgs<TArgs> where TArgs : BaseModule.AbstractArgs
    {
        public TArgs Args => CurrentModule.Args;
    }
}
