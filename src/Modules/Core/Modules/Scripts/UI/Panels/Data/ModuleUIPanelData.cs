/*
 * Panel data carrying a module, as a base reference or a typed one; the two are set independently.
 */
#region

using Modules.Core.Modules.Scripts.ReworkModules.Modules;

#endregion

namespace Modules.Core.Modules.Scripts.UI.Panels.Data;

public class ModuleUiPanelData : UIPanelData
{
    public Module ModuleBase { get; set; }
}

public class ModuleUiPanelData<TModule> : ModuleUiPanelData where TModule : Module
{
    public TModule Module { get; set; }
}
