/*
 * Base for module installers stored as assets. InstallBindings records the container that the
 * protected helpers use, so a subclass must call the base method before BindData or InitDebug.
 * BindData binds one saved data model per type, loaded on first resolve from the IStorage that
 * MetaCoreInstaller binds. InitDebug is compiled only when ENABLE_DEBUG_VIEW is defined.
 */
using System.Diagnostics;
using Raldetra.Modules.Core.Modules.Debug;
using Modules.Core.Modules.Scripts.Model.Common;
using UnityEngine;
using Raldetra.Storage;
using Zenject;
using Debug = UnityEngine.Debug;

namespace Modules.Core.Modules.Scripts.Loading
{
    public class ScriptableModuleInstaller : ScriptableObject
    {
        protected DiContainer Container { get; private set; }

        public virtual void InstallBindings(DiContainer container)
        {
            // Until this runs Container is null and the helpers below cannot bind or inject.
            Container = container;
        }

        // Binds the module's saved data, read back from the storage.
        protected void BindData<T>() where T : DataModel, new()
        {
            // AsSingle gives one loaded instance per container, shared by every consumer.
            Container.Bind<T>().FromMethod(context => DataModel.Load<T>(context.Container.Resolve<IStorage>())).AsSingle();
        }

        /// <summary>
        /// Without ENABLE_DEBUG_VIEW, calls to this method are removed at compile time.
        /// </summary>
        [Conditional("ENABLE_DEBUG_VIEW")]
        protected void InitDebug<TDebugClass>() where TDebugClass : ModuleDebugShow, new()
        {
            // Only the injection has an effect; the created object is not kept here.
            Container.Inject(new TDebugClass());
        }
    }
}
