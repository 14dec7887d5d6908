/*
 * ScriptableObject asset that lists audio configs and finds one by sound name.
 */
using System.Linq;
using UnityEngine;

namespace Modules.Core.Modules.Scripts.Audio
{
	[CreateAssetMenu(fileName = "AudioDatabase", menuName = "My Game/Audio/AudioDatabase", order = 0)]
	public class AudioDatabase : ScriptableObject, IAudioDatabase
	{
		public AudioConfig[] audioClips;

		public AudioConfig GetSoundByName(string soundName)
		{
			// First throws when no entry matches, or when the array is null. If names repeat, the
			// earliest entry wins.
			return audioClips.First(audioConfig => audioConfig.audioClipName == soundName);
        }
    }
}
