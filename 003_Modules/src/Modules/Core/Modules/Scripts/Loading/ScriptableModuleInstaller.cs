using System.Diagnostics;
using Raldetra.Modules.Core.Modules.Debug;
using Modules.Core.Modules.Scripts.Model.Common;
using UnityEngine;
using Zenject;
using Debug = UnityEngine.Debug;

namespace Modules.Core.Modules.Scripts.Loading
{
    public class ScriptableModuleInstaller : ScriptableObject
    {
        protected DiContainer Container { get; private set; }

        public virtual void InstallBindings(DiContainer container)
        {
        }

        protected void BindData<T>() where T : DataModel, new()
        {
        }

        [Conditional("ENABLE_DEBUG_VIEW")]
        protected void InitDebug<TDebugClass>() where TDebugClass : ModuleDebugShow, new()
        {
        }
    }
}
