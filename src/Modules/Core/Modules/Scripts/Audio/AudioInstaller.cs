/*
 * Zenject installer for the audio system. It binds the database asset and factories for the
 * play-sound and change-music commands. It also binds a single AudioManager built from a prefab.
 */
using Modules.Core.Modules.Scripts.Audio.Commands;
using UnityEngine;
using Zenject;

namespace Modules.Core.Modules.Scripts.Audio
{
	public class AudioInstaller : MonoInstaller
	{
		[SerializeField] private GameObject audioManagerPrefab = null;
		[SerializeField] private AudioDatabase audioDatabase   = null;
		
		public override void InstallBindings()
		{
			// If no database is assigned, nothing here is bound, and anything in this container
			// that injects the audio interfaces cannot resolve.
			if (audioDatabase == null)
			{
				UnityEngine.Debug.Log("AudioDatabase is Empty, AudioManager will not be bounded");
				return;
			}
    
			Container.Bind<IAudioDatabase>()
			         .FromInstance(audioDatabase);

			Container.BindFactory<AudioSource, AudioConfig, float, PlaySoundCommand, PlaySoundCommand.Factory>();

			Container.BindFactory<AudioSource, AudioConfig, float, ChangeMusicCommand, ChangeMusicCommand.Factory>();

			// BindInterfacesAndSelfTo exposes the manager as IAudioManager as well as
			// AudioManager. NonLazy instantiates the prefab when the container starts instead of
			// on first request.
			Container.BindInterfacesAndSelfTo<AudioManager>()
			         .FromComponentInNewPrefab(audioManagerPrefab)
			         .AsSingle()
			         .NonLazy();
		}
	}
}
