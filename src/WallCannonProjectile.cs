/*
 * A projectile that is kept from sinking below a height of 0.3. A physical collision plays its
 * effect and destroys it after m_deathTimer seconds. A trigger hit on a player kills the player,
 * pins the projectile to them, stops its physics and collider, and closes the scene's bars. A
 * trigger hit on an enemy kills that enemy.
 */
using System;
using System.Threading.Tasks;
using Content.Scripts.BaseCharacters.Enemy;
using Content.Scripts.BaseCharacters.Player;
using UnityEngine;
using Zenject;

public class WallCannonProjectile : MonoBehaviour
{
    #region Serializable Parameters

    [SerializeField] private LayerMask m_ignoreLayerMask;
    [SerializeField] private Rigidbody m_rb;
    [SerializeField] private MeshRenderer m_renderer;
    [SerializeField] private Transform m_fireTransform;
    [SerializeField] private float m_deathTimer;
    [SerializeField] private float m_destroyDelay;
    [SerializeField] private ParticleSystem m_vfx;
    [SerializeField] private ParticleSystem m_trailParticles;

    #endregion

    #region Private Fields

    private float m_speed;
    private float m_deathDistance;
    private Collider m_collider;
    private Rigidbody m_rigidbody;
    [Inject]
    private SignalBus m_signalBus;
    private ParticleSystemFactory m_particleSystemFactory;

    #endregion

    #region Unity Methods

    public void SetProjectileSpeed(float speed)
    {
        m_speed = speed;
    }

    private void Awake()
    {
        // Takes the first Collider on this object, which is the one StartDeathTimer turns off
        // after a player hit.
        m_collider = GetComponent<Collider>();
        m_rigidbody = GetComponent<Rigidbody>();
        m_deathDistance = 5;
    }

    private void Update()
    {
        // Clamps height from below: a projectile at y 0.1 is set back to 0.3, with x and z
        // unchanged.
        if (transform.position.y < 0.3f)
        {
            transform.position = new Vector3(transform.position.x, 0.3f, transform.position.z);
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        m_vfx.Play();
        StartCoroutine(DestroyAfterVfx());
    }
    
    private async void OnTriggerEnter(Collider other)
    {
        if (other.TryGetComponent(out PlayerController playerController))
        {
            _ = KillPlayer(playerController);
        
            // The search includes inactive objects, so the bars are found and reactivated even if
            // their object was turned off. Toggle still does nothing if the bars were disabled
            // through AssignItemToButton.
            BarsController barsController = FindObjectOfType<BarsController>(true);
            if (barsController != null)
            {
                if (barsController.isActiveAndEnabled == false)
                {
                    barsController.gameObject.SetActive(true);
                }
                barsController.Toggle(false);
            }
        }
        else if (other.TryGetComponent(out EnemyController enemyController))
        {
            _ = KillEnemy(enemyController);
        }
    }

    private async Task KillPlayer(PlayerController playerController)
    {
        // The player's death stops its movement and plays its death animation.
        playerController.GetComponentInChildren<PlayerHealthController>().Kill();
        
        // Parenting makes the projectile move with the player until the death timer destroys it.
        transform.SetParent(playerController.transform);
        StartCoroutine(StartDeathTimer());
    }

    private async Task KillEnemy(EnemyController enemyController)
    {
        enemyController.KillEnemy();
    }

    #endregion
    

    #region Coroutines
    
    private System.Collections.IEnumerator StartDeathTimer()
    {
        // Turning off the collider stops further trigger and collision calls, and kinematic mode
        // keeps physics from pushing it off the player.
        m_collider.enabled = false;
        m_rb.isKinematic = true;
        yield return new WaitForSeconds(m_deathTimer);

        Destroy(gameObject);
    }

    private System.Collections.IEnumerator DestroyAfterVfx()
    {
        // The wait uses m_deathTimer, and the effect's duration is only logged.
        Debug.Log(m_vfx.main.duration);
        yield return new WaitForSeconds(m_deathTimer);
        Destroy(gameObject);
    }

    #endregion
    
    
}
