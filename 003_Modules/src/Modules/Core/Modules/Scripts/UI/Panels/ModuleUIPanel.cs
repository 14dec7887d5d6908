#region

using Raldetra.UI.Common.Base;
using Modules.Core.Modules.Scripts.ReworkModules.Modules;
using Modules.Core.Modules.Scripts.UI.Panels.Data;
using UI.Managers.General;

#endregion

namespace Modules.Core.Modules.Scripts.UI.Panels;

public class ModuleUiPanel<TUiPanelData, TModule> : UiPanel<TUiPanelData> 
    where TUiPanelData : ModuleUiPanelData<TModule> 
    where TModule : Module
{
    protected TModule Module => m_preparedData.Module;
}
