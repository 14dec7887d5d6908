/*
 * Serializable bundle of three particle systems: glow, sparks and electrified.
 */
using UnityEngine;

[System.Serializable]
public class LaserLine 
{
    public ParticleSystem glowParticles;
    public ParticleSystem sparksParticles;
    public ParticleSystem electrifiedParticles;
}
