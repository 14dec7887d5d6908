/*
 * Projectile that detaches from its spawner, is launched by AddShootForce, and removes itself
 * after a fixed lifetime or shortly after hitting something outside the ignore mask. A hit hides
 * the collider and renderer at once so the VFX can play out before the object is destroyed. Both
 * timers can be running, and whichever ends first destroys the object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace Content.Scripts.Game.Items.ItemsRealisation.Movable_Objects.Cannon
{
    public class CannonProjectile : MonoBehaviour
    {
        [SerializeField] private LayerMask m_ignoreLayerMask;
        [SerializeField] private Rigidbody m_rb;
        [SerializeField] private float m_deathTimer;
        [SerializeField] private float m_destroyDelay;
        [SerializeField] private ParticleSystem m_vfx;
        private Collider m_collider;
        private MeshRenderer m_renderer;
        private Rigidbody m_rigidbody;

        public void AddShootForce(Vector3 force, ForceMode forceMode = ForceMode.Impulse)
        {
            m_rigidbody.AddForce(force, forceMode);
            // The lifetime starts only at launch, so a projectile that is never launched is not
            // removed by this timer.
            StartCoroutine(StartDeathTimer());
        }

        private void Awake()
        {
            m_collider = GetComponent<Collider>();
            m_renderer = GetComponent<MeshRenderer>();
            m_rigidbody = GetComponent<Rigidbody>();
            // Unparented so the spawner's later movement or scale no longer affects its flight.
            transform.SetParent(null);
        }

        private void OnCollisionEnter(Collision other)
        {
            // Layer bit test: an object on layer 8 gives 1 << 8 = 256, and it is ignored when the
            // mask has bit 8 set.
            if (((1 << other.gameObject.layer) & m_ignoreLayerMask) != 0)
                return;
            m_collider.enabled = false;
            m_renderer.enabled = false;
            m_vfx.Play(true);
            StartCoroutine(DestroyAfterVfx());
        }

        private void OnTriggerEnter(Collider other)
        {
            if (((1 << other.gameObject.layer) & m_ignoreLayerMask) != 0)
                return;
            m_collider.enabled = false;
            m_renderer.enabled = false;
            m_vfx.Play(true);
            StartCoroutine(DestroyAfterVfx());
        }


        private IEnumerator StartDeathTimer()
        {
            yield return new WaitForSeconds(m_deathTimer);
            Destroy(gameObject);
        }

        private IEnumerator DestroyAfterVfx()
        {
            yield return new WaitForSeconds(m_destroyDelay);
            Destroy(gameObject);
        }
    }
}
