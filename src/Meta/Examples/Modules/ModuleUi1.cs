/*
 * UI example pairing ModuleView1 with Module1 through ViewUi; OnInit is empty.
 */
using Modules.Core.Modules.Scripts.ReworkModules.Ui;

namespace Meta.Examples.Modules
{
    public class ModuleUi1 : ViewUi<ModuleView1, Module1>
    {
        protected override void OnInit()
        {
        }
    }
}
