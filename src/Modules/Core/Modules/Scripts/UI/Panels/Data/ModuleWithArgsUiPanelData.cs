/*
 * Extends module panel data with a typed args object, constrained to match the argument type of
 * the module it describes.
 */
using static Modules.Core.Modules.Scripts.ReworkModules.BaseModule;
using Modules.Core.Modules.Scripts.ReworkModules.Modules;
using UnityEngine;

namespace Modules.Core.Modules.Scripts.UI.Panels.Data
{
    public class ModuleWithArgsUiPanelData<TModule, TModuleArgs> : ModuleUiPanelData<TModule>
        where TModule : ModuleWithArgs<TModuleArgs>
        where TModuleArgs : AbstractArgs
    {
        public TModuleArgs Args { get; set; }
    }
}
