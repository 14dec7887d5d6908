/*
 * Scene-loading command that adds extra dependency-injection bindings for the new scene. The
 * instance hook binds the stored settings profile. A static helper gathers modules from a scene's
 * root objects, orders them by installer type and lets each add its own bindings in that order.
 */
using System;
using System.Collections.Generic;
using Raldetra.Core.Commands.Profiles;
using Raldetra.Storage;
using Zenject;
using Modules.Core.Modules.Scripts.Loading;
using Modules.Core.Modules.Scripts.ReworkModules;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Modules.Core.Modules.Scripts.Commands.custom
{
	public class LoadModuleSceneCommand : LoadSceneCommand
	{
		protected override Action<DiContainer> ExtraBindingsFunc => ExtraBindings;

		public LoadModuleSceneCommand(SceneLoadingSettings sceneSettings, ZenjectSceneLoader sceneLoader) : base(sceneSettings, sceneLoader)
		{
		}

		public class Factory : PlaceholderFactory<SceneLoadingSettings, LoadModuleSceneCommand>
		{
		}
		
		public static void ExtraBindings(DiContainer container)
		{
            // The settings come from the DataManager singleton at binding time and are bound as
            // one fixed instance.
            container.Bind<ISettingsProfile>().FromInstance(DataManager.Instance().GetSettings());
		}
		
		public static void ExtraBindingsFromGameObjects(DiContainer container, GameObject[] rootObjs)
		{
            var baseModules = new List<BaseModule>(4);
			foreach (var rootObj in rootObjs)
			{
				// Passing true includes inactive objects, so modules under disabled objects still
				// add their bindings.
				foreach (var transform in rootObj.GetComponentsInChildren<Transform>(true))
				{
					// Only a transform that carries a BaseModule adds it (found on itself first),
					// so each module runs its ExtraBindings once, whatever its children.
					if (!transform.TryGetComponent<BaseModule>(out _))
						continue;
					
					var module = transform.GetComponentInParent<BaseModule>(true);
					if (module != null)
						baseModules.Add(module);
				}
			}
			
			if (baseModules.Count > 0)
				baseModules.Sort(ModulesSorter);
			
			foreach (var module in baseModules)
			{
				module.ExtraBindings(container);
			}
		}
		
		private static int ModulesSorter(BaseModule x, BaseModule y)
		{
            // Negative puts x first. For example, PrefabModuleInstaller (0) against SceneOrderLast
            // (2) gives -2, so the prefab installer binds first.
            return GetClassOrder(x) - GetClassOrder(y);
        }

        private static int GetClassOrder(BaseModule baseModule)
        {
            // Matching uses the exact runtime type, so subclasses of these installers fall to 999
            // and sort after all of them.
            var type = baseModule.GetType();
            
            if (type == typeof(PrefabModuleInstaller))
                return 0;

            if (type == typeof(SceneOrderLast))
                return 2;

            if (type == typeof(SceneModuleInstaller))
                return 1;
            
            return 999;
        }
    }
}
