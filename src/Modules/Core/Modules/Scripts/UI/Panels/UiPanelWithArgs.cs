/*
 * Base for module panels whose data carries typed args. The generic constraints tie panel data,
 * module and args to one args type, and Args reads them from UiData.
 */
using static Modules.Core.Modules.Scripts.ReworkModules.BaseModule;
using Modules.Core.Modules.Scripts.ReworkModules.Modules;
using Modules.Core.Modules.Scripts.UI.Panels.Data;
using UnityEngine;

namespace Modules.Core.Modules.Scripts.UI.Panels
{
    public abstract class UiPanelWithArgs<TUiPanelData, TModule, TModuleArgs> : ModuleUiPanel<TUiPanelData, TModule>
        where TUiPanelData : ModuleWithArgsUiPanelData<TModule, TModuleArgs>
        where TModule : ModuleWithArgs<TModuleArgs>
        where TModuleArgs : AbstractArgs
    {
        protected TModuleArgs Args => UiData.Args;
    }
}
