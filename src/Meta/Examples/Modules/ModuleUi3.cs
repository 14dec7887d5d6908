/*
 * UI example pairing ModuleView3 with Module3 through ViewUi; OnInit is empty.
 */
using Modules.Core.Modules.Scripts.ReworkModules.Ui;

namespace Meta.Examples.Modules
{
    public class ModuleUi3 : ViewUi<ModuleView3, Module3>
    {
        protected override void OnInit()
        {
        }
    }
}
