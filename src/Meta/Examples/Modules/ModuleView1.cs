/*
 * View example bound to Module1 through ModuleView; its OnInit override is empty.
 */
using Modules.Core.Modules.Scripts.ReworkModules.View;

namespace Meta.Examples.Modules
{
    public class ModuleView1 : ModuleView<Module1>
    {
        protected override void OnInit()
        {
        }
    }
}
