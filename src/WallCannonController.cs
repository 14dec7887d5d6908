/*
 * Fires projectiles from a cannon at a fixed interval after an initial delay. A coroutine started
 * in Awake waits m_startDelay, then calls Shoot forever, waiting m_shootingDelay between shots.
 * Each shot spawns a projectile as a child, pushes it forward, records it for cleanup in
 * OnDestroy, plays a punch-scale animation and can play a sound.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using Zenject;

public class WallCannonController : MonoBehaviour {
	[SerializeField] private Transform m_shootingRoot;
	[SerializeField] private Transform m_cannonView;
	[SerializeField] private WallCannonProjectile m_projectilePrefab;
	[SerializeField] private float m_shootingDelay;
	[SerializeField] private float m_startDelay;
	[SerializeField] private float m_projectileSpeed;
	[SerializeField] private Vector3 m_punchVector;
	[SerializeField] private float m_shootAnimationSpeed;
	[SerializeField] private Ease m_punchEasing;
	[SerializeField] private bool m_playShootingSound;
	
	private System.Collections.Generic.List<GameObject> m_projectilesList;
	[Inject] private Modules.Core.Modules.Scripts.Audio.IAudioManager m_audioManager;


	private void Awake() {
		m_projectilesList = new System.Collections.Generic.List<UnityEngine.GameObject>();
		StartCoroutine(ShootingCoroutine());
	}

	private IEnumerator ShootingCoroutine() {
		// Waits by summing frame deltas. For example, m_startDelay 1 at 60 fps takes about 60
		// frames, and 0 goes straight to shooting.
		for (float timer = 0; timer < m_startDelay; timer = timer + Time.deltaTime) {
			yield return null;
		}

		while (true) {
			Shoot();
			for (float timer = 0; timer < m_shootingDelay; timer = timer + Time.deltaTime) {
				yield return null;
			}
		}
	}

	private void Shoot() {
		Quaternion projectileQuaternion = Quaternion.identity;
		// Keeps only the cannon's yaw, so the projectile stays upright whatever the cannon's pitch
		// or roll.
		projectileQuaternion.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
		WallCannonProjectile projectile = Instantiate(m_projectilePrefab, m_shootingRoot.position, projectileQuaternion, transform);
		// Force is speed times fixedDeltaTime times 1000. For example, speed 5 with fixedDeltaTime
		// 0.02 gives a force of 100 along the cannon's forward axis.
		projectile.GetComponent<Rigidbody>().AddForce(transform.forward * m_projectileSpeed * Time.fixedDeltaTime * 1000);
		m_projectilesList.Add(projectile.gameObject);
		ShootingScale();
		if (m_playShootingSound) {
			m_audioManager.PlaySound(SoundType.CannonShoot.ToString());
		}
	}

	private void ShootingScale() {
		m_cannonView.DOPlay();
		m_cannonView.DOPunchScale(m_punchVector, m_shootAnimationSpeed).SetEase(m_punchEasing);
	}

	private void OnDestroy() {
		Destroy(this);

		// Destroys every projectile recorded since Awake along with the cannon.
		for(int i = 0; i < m_projectilesList.Count; i++) {
			Destroy(m_projectilesList[i]);
		}

		m_projectilesList.Clear();
	}
}
