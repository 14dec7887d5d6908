/*
 * Binds the game core module's services: one shared StateManagerProxy under itself and all its
 * interfaces, the LevelLoader found in the hierarchy, a factory making a LevelResourceLoader from
 * a string, the DataModel data, and, as ILoadingState, the LoadingState behaviour on the Animator
 * of the GameManager child.
 */
namespace Raldetra.GameCore.Main
{
	using Core.Ads;
	using Gameplay;
	using Gameplay.Interfaces;
	using Gameplay.Loader;
	using Gameplay.States;
	using Model;
	using global::Modules.Core.Modules.Scripts;
	using global::Modules.Core.Modules.Scripts.Loading;
	using SRDebugger;
	using UnityEngine;
	using Zenject;

	[CreateAssetMenu(fileName = "GameCoreInstaller", menuName = "Raldetra/Install/GameCore Installer")]
	public class Installer : ScriptableModuleInstaller
	{
		public override void InstallBindings(DiContainer container)
		{
			base.InstallBindings(container);

			Container.BindInterfacesAndSelfTo<StateManagerProxy>().AsSingle();
			Container.Bind<LevelLoader>().FromComponentInHierarchy().AsSingle();
			Container.BindFactory<string, LevelResourceLoader, LevelResourceLoader.Factory>();
			BindData<DataModel>();
			Container.Bind<ILoadingState>().FromMethod(_ =>
				Container.DefaultParent.Find("GameManager").GetComponent<Animator>().GetBehaviour<LoadingState>()).AsSingle();
		}
	}
}
