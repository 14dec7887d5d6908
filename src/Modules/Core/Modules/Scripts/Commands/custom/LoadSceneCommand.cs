/*
 * Base command that loads a scene through Zenject's scene loader using the configured loading
 * settings. Subclasses supply ExtraBindingsFunc to add bindings to the loaded scene's container.
 */
using System;
using Raldetra.Core.Commands;
using Zenject;
using Modules.Core.Modules.Scripts.Loading;
using UnityEngine.SceneManagement;

namespace Modules.Core.Modules.Scripts.Commands.custom
{
	public class LoadSceneCommand : AbstractCommand
	{
		private readonly SceneLoadingSettings m_sceneSettings;
		private readonly ZenjectSceneLoader _sceneLoader;
		
		/// <summary>
		/// Null by default, meaning the base command adds no extra bindings.
		/// </summary>
		protected virtual Action<DiContainer> ExtraBindingsFunc => null;

		public LoadSceneCommand(SceneLoadingSettings sceneSettings, ZenjectSceneLoader sceneLoader)
		{
			m_sceneSettings = sceneSettings;
			_sceneLoader = sceneLoader;
		}
		
		public override void Execute()
		{
			SceneManager.sceneLoaded += OnSceneLoaded;
			_sceneLoader.LoadSceneAsync(m_sceneSettings.m_name, m_sceneSettings.m_mode, ExtraBindingsFunc);
		}
		
		/// <summary>
		/// Signature matches SceneManager.sceneLoaded.
		/// </summary>
		private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            if (scene.name != m_sceneSettings.m_name)
                return;
            SceneManager.sceneLoaded -= OnSceneLoaded;
            OnCompleted(true);
        }
    }
}
