/*
 * Spawns a copy of a particle system's GameObject at a position and rotation, then uses a
 * LeanTween delayed call to destroy it after destroyDelay seconds (three by default).
 */
using UnityEngine;

public class ParticleSystemFactory : MonoBehaviour
{
    public void InstantiateParticles(ParticleSystem particles,
        Vector3 position,
        float destroyDelay = 3f,
        Quaternion rotation = new Quaternion()
    )
    {
        var vfx = Instantiate(particles.gameObject, position, rotation);
        DestroyVfx(vfx, destroyDelay);
    }

    private void DestroyVfx(GameObject vfx, float destroyDelay)
    {
        LeanTween.delayedCall(destroyDelay, () => DestroyImmediate(vfx));
    }

    private void OnDestroy()
    {
        // Cancels every active LeanTween tween and delayed call, not only the destroys this
        // factory scheduled.
        LeanTween.cancelAll();
    }
}
