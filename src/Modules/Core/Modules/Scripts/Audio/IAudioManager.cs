/*
 * Declares the audio facade: sound playback with pitch and cooldown, faded music changes, and
 * playback, sound and music switches.
 */
namespace Modules.Core.Modules.Scripts.Audio
{
    public interface IAudioManager
    {
        bool CanPlay { get; set; }
        void PlaySound(string soundName, float pitch = 1f, float cooldown = 0f);
        void PlayMusic(string musicName, float fadeTime);
        bool IsSoundActive { get; set; }
        bool IsMusicActive { get; set; }
    }
}
