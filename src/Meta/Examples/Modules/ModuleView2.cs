/*
 * View example bound to Module2 through ModuleView, with an empty OnInit override.
 */
using Modules.Core.Modules.Scripts.ReworkModules.Modules;
using Modules.Core.Modules.Scripts.ReworkModules.View;

namespace Meta.Examples.Modules
{
    public class ModuleView2 : ModuleView<Module2>
    {
        /// <summary>
        /// Typed as the base Module rather than Module2, so it can reference any module.
        /// </summary>
        private Module ModuleInstById { get; set; }

        protected override void OnInit()
        {
        }
    }
}
