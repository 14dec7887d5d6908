/*
 * Plays the "Coin Collect" sound whenever Unity reports a particle trigger event on this object. A
 * helper can also set a particle system's external-force multiplier and a force field's range to
 * near zero.
 */
using Modules.Core.Modules.Scripts.Audio;
using UnityEngine;
using Zenject;

public class CoinsForceFieldUtility : MonoBehaviour
{
    [Inject]
    public IAudioManager m_audioManager;
    
    [SerializeField] private bool m_autoInject;

    private void OnEnable()
    {
    }

    private void Start()
    {
    }

    /// <summary>
    /// Both multiplier ends are 0, so the force field has no effect on the particles, and its range
    /// shrinks to between 0 and 0.0001 units.
    /// </summary>
    private void SetExternalForces(ParticleSystem.ExternalForcesModule externalForcesModule, ParticleSystemForceField forceField)
    {
        float startForce = 0;
        float endForce = 0;

        externalForcesModule.multiplierCurve = new ParticleSystem.MinMaxCurve(startForce, endForce);
        forceField.startRange = 0;
        forceField.endRange = 0.0001f;
    }

    private void OnParticleTrigger()
    {
        m_audioManager.Play("Coin Collect");
    }
}
