/*
 * Registers itself with SRDebug as an option container once Zenject injects it, giving derived
 * classes the modules controller and a category name.
 */
using Modules.Core.Modules.Scripts.ReworkModules;
using UnityEngine;
using Zenject;

namespace Raldetra.Modules.Core.Modules.Debug
{
    public class ModuleDebugShow
    {
        [Inject]
        protected ModulesController ModulesController { get; }

        protected const string DebugCategory = "Modules";

        [Inject]
        private void Init()
        {
            SRDebug.Instance.AddOptionContainer(this);
        }
    }
}
