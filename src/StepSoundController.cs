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

    // Called by the walk animation on each footfall; the two feet alternate between two sounds.
    public void Step()
    {
        if (!m_playStepSounds)
            return;

        m_stepNum = (m_stepNum + 1) % 2;
        m_audioManager.PlaySound("Step" + m_stepNum);
    }
}
