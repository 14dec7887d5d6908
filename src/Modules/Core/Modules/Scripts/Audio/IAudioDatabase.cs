/*
 * Declares a lookup that returns an audio entry for a sound name.
 */
namespace Modules.Core.Modules.Scripts.Audio
{
    public interface IAudioDatabase
    {
        AudioConfig GetSoundByName(string soundName);
    }
}
