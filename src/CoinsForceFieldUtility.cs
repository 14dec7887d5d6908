/*
 * Plays the "Coin Collect" sound whenever Unity reports a particle trigger event on this object. A
 * helper can also set a particle system's external-force multiplier and a force field's range to
 * near zero.
 */
using Content.Scripts.BaseCharacters.Player;
using Modules.Core.Modules.Scripts.Audio;
using UnityEngine;
using Zenject;

public class CoinsForceFieldUtility : MonoBehaviour
{
    [Inject]
    public IAudioManager m_audioManager;
    
    [SerializeField] private bool m_autoInject;

    // An object made outside the container (spawned coins) injects itself.
    private void OnEnable()
    {
        if (m_autoInject)
            ProjectContext.Instance.Container.Inject(this);
    }

    // The coins are drawn to the player's force field and raise a trigger event when they reach it.
    private void Start()
    {
        var forceField = FindObjectOfType<PlayerController>().CoinsForceField;
        var coins = GetComponent<ParticleSystem>();
        var externalForces = coins.externalForces;
        externalForces.enabled = true;
        externalForces.AddInfluence(forceField);
        coins.trigger.AddCollider(forceField);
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
        m_audioManager.PlaySound("Coin Collect");
    }
}
