/*
 * The root of a module prefab (PrefabModuleInstaller) or module scene (SceneModuleInstaller,
 * SceneOrderLast): it gives the module its own sub-container, installs the module config's
 * configs and bindings and each module of the prefab into it, registers the modules, and injects
 * the prefab's objects before they wake up.
 */
using System.Linq;
using Modules.Core.Modules.Scripts.Loading;
using Modules.Core.Modules.Scripts.ReworkModules.Modules;
using Modules.Core.Modules.Scripts.ReworkModules.Ui;
using Modules.Core.Modules.Scripts.ReworkModules.View;
using UnityEngine;
using Zenject;

namespace Modules.Core.Modules.Scripts.ReworkModules
{
    public class PrefabModuleInstaller : MonoBehaviour
    {
        public DiContainer Container { get; private set; }

        public static PrefabModuleInstaller Create(DiContainer parent, GameObject prefab, LoadingModuleConfig config)
        {
            bool wasActive = prefab.activeSelf;
            prefab.SetActive(false);
            var instance = Instantiate(prefab, parent.DefaultParent);
            prefab.SetActive(wasActive);

            var installer = instance.GetComponent<PrefabModuleInstaller>();
            installer.Install(parent, config);
            instance.SetActive(wasActive);
            installer.Container.ResolveRoots();
            return installer;
        }

        private void Install(DiContainer parent, LoadingModuleConfig config)
        {
            Container = parent.CreateSubContainer();
            Container.DefaultParent = transform;
            config?.InstallConfigs(Container);
            config?.InstallBindings(Container);

            var modules = GetComponentsInChildren<BaseModule>(true);
            foreach (var module in modules)
            {
                module.InstallBindings(Container);
            }

            Container.InjectGameObject(gameObject);

            var modulesContainer = Container.Resolve<ModulesContainer>();
            foreach (var module in modules.OfType<Module>())
            {
                modulesContainer.AddModuleFromContainer(Container, new Container(module,
                    modules.OfType<ModuleViewBase>().FirstOrDefault(), modules.OfType<DependedUiBase>().FirstOrDefault()));
            }
        }
    }

    public class SceneModuleInstaller : PrefabModuleInstaller
    {
    }

    public class SceneOrderLast : PrefabModuleInstaller
    {
    }
}
