/*
 * Fades a zone out once the player enters its trigger, then dissolves it and switches its collider
 * off. A DOTween tween writes m_transparency, Update copies that value into the material each
 * frame, and a second tween later drives the shader value directly before DisableZone turns the
 * collider off.
 */
using DG.Tweening;
using MoreMountains.NiceVibrations;
using UnityEngine;
using Zenject;

public class BreakZone : MonoBehaviour {
	/// <summary>
	/// Shader property ID is looked up once and shared, so SetFloat calls avoid string lookups.
	/// </summary>
	private static readonly int Transparency = Shader.PropertyToID("_Transparency");

	[SerializeField] private Renderer m_renderer;
	[SerializeField] private float m_fadeStart = 0.5f;
	[SerializeField] private float m_fadeEnd = 0;
	[SerializeField] private float m_fadeDuration = 0.3f;
	[SerializeField] private Ease m_fadeEase = Ease.Linear;
	[SerializeField] private float m_disableDuration = 0.3f;
	[SerializeField] private Ease m_disableEase = Ease.Linear;
	private BoxCollider m_breakZoneCollider;
	private float m_transparency;
	private bool m_playing;
	[Inject] private SignalBus m_signalBus;


	private void Start() {
		m_breakZoneCollider = GetComponent<BoxCollider>();
	}

	private void Update() {
		// Nothing is written before the first player entry, or after DisableZone has disabled the
		// collider.
		var isPlaying = m_breakZoneCollider != null && m_breakZoneCollider.enabled && m_playing;

		if (!isPlaying) {
			return;
		}

		m_renderer.material.SetFloat(Transparency, m_transparency);
	}

	private void OnTriggerEnter(Collider other) {
		if (other.tag.Contains("Player")) {
			// Only the first entry waits 0.15 s before fading. Later entries start a new fade at
			// once, each from m_fadeStart (0.5 by default) down to m_fadeEnd (0).
			var delay = !m_playing ? 0.15f : 0;

			m_playing = true;

			// SetLink ties both tweens to this GameObject. OnPlay fires the haptics and analytics
			// when the delayed fade starts, and on completion a second tween drives the shader
			// from 0 to 1 over m_disableDuration and then calls DisableZone.
			DOTween
				.To(value => m_transparency = value, m_fadeStart, m_fadeEnd, m_fadeDuration)
				.SetDelay(delay)
				.SetEase(m_fadeEase)
				.SetLink(gameObject)
				.OnPlay(() => {
					MMVibrationManager.Haptic(HapticTypes.MediumImpact);
					FireAnalytics();
				})
				.OnComplete(() => { DOTween.To(value => m_renderer.material.SetFloat(Transparency, value), 0, 1, m_disableDuration).SetEase(m_disableEase).SetLink(gameObject).OnComplete(DisableZone); });
		}
	}

	private void FireAnalytics() {
		// Logs a warning instead of throwing when injection did not supply the bus.
		if (m_signalBus == null) {
			Debug.LogWarning("m_signalBus == null");
		} else {
			m_signalBus.Fire(new AnalyticSignals.UI.BreakZone());
		}
	}

	private void DisableZone() {
		m_breakZoneCollider.enabled = false;
	}

	private void OnDestroy() {
		transform.DOKill();
	}
}
