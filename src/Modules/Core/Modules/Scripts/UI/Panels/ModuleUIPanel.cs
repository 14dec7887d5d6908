/*
 * Base for panels whose prepared data holds a typed module, giving subclasses direct access to it
 * through Module.
 */
#region

using Modules.Core.Modules.Scripts.ReworkModules.Modules;
using Modules.Core.Modules.Scripts.UI.Panels.Data;

#endregion

namespace Modules.Core.Modules.Scripts.UI.Panels;

public class ModuleUiPanel<TUiPanelData, TModule> : UiPanel<TUiPanelData> 
    where TUiPanelData : ModuleUiPanelData<TModule> 
    where TModule : Module
{
    protected TModule Module => m_preparedData.Module;
}
