/*
 * Starts one named sound on the injected audio manager when the object starts.
 */
using UnityEngine;
using Modules.Core.Modules.Scripts.Audio;

using Zenject;

public class BackgroundMusic : MonoBehaviour
{
    [SerializeField]
    private string soundName;

    [Inject]
    private IAudioManager m_audioManager;
    
    private void Start()
    {
        m_audioManager.PlayMusic(soundName, 0f);
    }
}
