/*
 * Finds a module's config by name, checks whether it may be shown, and builds the command that
 * loads the module when it is not loaded yet, loads its assets with the args, and shows it. A
 * prefab module is created through the project container under the module's own sub-container.
 */
using System.Collections.Generic;
using System.Linq;
using Modules.Core.Modules.Scripts.Loading;
using Modules.Core.Modules.Scripts.Utils.Addressables;
using Raldetra.Core.Commands;
using Raldetra.Core.Commands.custom;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using Zenject;

namespace Modules.Core.Modules.Scripts.ReworkModules
{
    public class ModulesLoader
    {
        private static ModulesLoader s_instance;

        [Inject] private DiContainer m_container;
        [Inject] private LoaderConfigs m_loaderConfigs;
        [Inject] private LoadModuleByConfigCommand.Factory m_loadModuleCommandFactory;

        public static ModulesLoader Instance() => s_instance;

        [Inject]
        private void Init()
        {
            s_instance = this;
        }

        private LoadingModuleConfig GetConfig(string moduleName) =>
            m_loaderConfigs.Configs.FirstOrDefault(config => config.Name == moduleName);

        public bool IsCanShow(string moduleName, ModulesContainer container, BaseModule.AbstractArgs args = null)
        {
            var config = GetConfig(moduleName);
            return config != null && config.IsCanShow(args);
        }

        public AbstractCommand Get(string moduleName, ModulesContainer container, BaseModule.AbstractArgs args = null)
        {
            return new ActionCommand(done =>
            {
                var module = container.TryGetModule(moduleName);
                if (module != null)
                {
                    LoadAndShow(module, args, done);
                    return;
                }

                var config = GetConfig(moduleName);
                if (config == null)
                {
                    UnityEngine.Debug.LogError($"No module config named {moduleName}");
                    done(false);
                    return;
                }

                var load = m_loadModuleCommandFactory.Create(config, false);
                load.Completed += (command, result) =>
                {
                    var loaded = container.TryGetModule(moduleName);
                    if (loaded == null)
                        done(false);
                    else
                        LoadAndShow(loaded, args, done);
                };
                load.Execute();
            });
        }

        private static void LoadAndShow(BaseModule module, BaseModule.AbstractArgs args, System.Action<bool> done)
        {
            module.LoadAssets(args, (result, loaded) =>
            {
                if (result)
                    loaded.Show();
                done(result);
            });
        }

        // Loads the module's prefab and creates it through the container: its installer binds the
        // module's configs and modules in a sub-container before the objects wake up.
        public AsyncOperationHandle<T> LoadModuleAsync<T>(ModuleAssetReference moduleRef) where T : Component
        {
            var config = m_loaderConfigs.Configs.FirstOrDefault(c => c.ModuleRef?.RuntimeKey?.ToString() == moduleRef.RuntimeKey.ToString());
            return Addressables.ResourceManager.CreateChainOperation(moduleRef.LoadAssetAsync<GameObject>(), handle =>
            {
                var installer = PrefabModuleInstaller.Create(m_container, handle.Result, config);
                return Addressables.ResourceManager.CreateCompletedOperation(installer.GetComponent<T>(), null);
            });
        }
    }
}
