/*
 * Example module deriving from Module whose OnInit override adds no initialization.
 */
using Modules.Core.Modules.Scripts.ReworkModules.Modules;

namespace Meta.Examples.Modules
{
    public class Module3 : Module
    {
        protected override void OnInit()
        {
        }
    }
}
