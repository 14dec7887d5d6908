/*
 * Holds an injected audio manager, a step-sound toggle and a step counter behind the public Step
 * entry point.
 */
using Modules.Core.Modules.Scripts.Audio;
using UnityEngine;
using Zenject;

public class StepSoundController : MonoBehaviour
{
    [Inject] private IAudioManager m_audioManager;
    
    [SerializeField] private bool m_playStepSounds = true;

    private int m_stepNum = 0;

    public void Step()
    {
    }
}
