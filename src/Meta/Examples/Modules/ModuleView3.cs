/*
 * View example bound to Module3 through ModuleView, with an empty OnInit override.
 */
using Modules.Core.Modules.Scripts.ReworkModules.Modules;
using Modules.Core.Modules.Scripts.ReworkModules.View;

namespace Meta.Examples.Modules
{
    public class ModuleView3 : ModuleView<Module3>
    {
        /// <summary>
        /// Typed as the base Module rather than Module3, so it can reference any module.
        /// </summary>
        private Module ModuleInstById { get; set; }

        protected override void OnInit()
        {
        }
    }
}
