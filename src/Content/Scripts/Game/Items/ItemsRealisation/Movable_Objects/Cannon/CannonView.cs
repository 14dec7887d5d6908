/*
 * Cannon view that launches projectiles from root toward the canvas's world camera and shows
 * reload progress in a fill image. Signals on the Zenject SignalBus drive it: the start signal
 * begins the repeating Fire loop and the end signal hides the object. Activate instead plays a
 * fixed six-shot volley. Fire writes m_currentTimer every frame and Update turns it into the fill
 * amount, so the two share that countdown.
 */
using System.Collections;
using System.Collections.Generic;
using Content.Scripts.Game.Items.ItemsRealisation.BaseMovableItem;
using Modules.Core.Modules.Scripts.Audio;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Content.Scripts.Game.Items.ItemsRealisation.Movable_Objects.Cannon
{
    public class CannonView : MovableObjectView
    {
        [SerializeField] private Transform root;
        [SerializeField] private Image m_backImage;
        [SerializeField] private Image m_fillImage;
        [SerializeField] private CannonProjectile m_projectilePrefab;
        [SerializeField] private float m_reloadTime;
        [SerializeField] private float m_firstDelay;
        [SerializeField] [Range(-2f, 2f)] private float m_startSideOffset;

        [SerializeField] [Range(-1.5f, 1.5f)] private float m_startSideAnglesOffset;
        [SerializeField] private float m_shotsDelay;
        [SerializeField] [Range(0, 90)] private float m_shootAngle;
        [SerializeField] private float m_shootForce;

        private bool m_isFire;
        private float m_currentTimer;
        private float m_currentDelayTimer;
        private Camera m_camera;
        private List<int> m_projectilesOrder;

        [Inject] private SignalBus m_SignalBus;
        [Inject] public IAudioManager m_audioManager;

        public override void Awake()
        {
            base.Awake();
            m_currentTimer = m_reloadTime;
            // Requires a parent Canvas with a world camera, because every shot aims at that
            // camera.
            m_camera = transform.GetComponentInParent<Canvas>().worldCamera;
            m_SignalBus.Subscribe<StartRocketShootingSignalMessage>(StartFiring);
            m_SignalBus.Subscribe<EndRocketShootingSignalMessage>(Deactivate);
        }

        public override void OnDestroy()
        {
            // Unsubscribing keeps later signals from calling into a destroyed view.
            m_SignalBus.TryUnsubscribe<StartRocketShootingSignalMessage>(StartFiring);
            m_SignalBus.TryUnsubscribe<EndRocketShootingSignalMessage>(Deactivate);
            base.OnDestroy();
        }

        private void StartFiring()
        {
            StartCoroutine(Fire());
        }

        public override void Activate()
        {
            StartCoroutine(ActivateCannon());
        }

        private IEnumerator ActivateCannon()
        {
            // Volley: two straight shots, two turned 30 and 60 degrees about world up, then two
            // shifted sideways, each followed by m_shotsDelay.
            for (var i = 0; i < 2; i++)
            {
                CreateProjectile();
                yield return new WaitForSeconds(m_shotsDelay);
            }

            CreateProjectile(0, 30);
            yield return new WaitForSeconds(m_shotsDelay);

            CreateProjectile(0, 60);
            yield return new WaitForSeconds(m_shotsDelay);

            for (var i = 0; i < 2; i++)
            {
                CreateProjectile(-2f, 0);
                yield return new WaitForSeconds(m_shotsDelay);
            }
        }

        public override void Deactivate()
        {
            // Deactivating the GameObject also stops its running coroutines, which ends Fire and
            // any volley.
            gameObject.SetActive(false);
        }

        private void Update()
        {
            var mobProjectile = GameObject.FindGameObjectsWithTag("MobProjectile");
            // While any object tagged MobProjectile exists, the fill turns to face the camera and
            // shows empty.
            if (mobProjectile.Length > 0)
            {
                FacingFillImage();
                UpdateFillImage(0);
                return;
            }

            if (m_currentTimer <= 0)
                UpdateFillImage(100);
            else
                UpdateFillImage((m_reloadTime - m_currentTimer) * 100 / m_reloadTime);
        }

        private void FacingFillImage()
        {
            var cameraDirection = (m_camera.transform.position - m_fillImage.transform.position).normalized;
            m_fillImage.transform.rotation = Quaternion.LookRotation(cameraDirection);
        }


        private void UpdateFillImage(float fillAmount)
        {
            m_fillImage.fillAmount = fillAmount / 100f;
        }

        private IEnumerator Fire()
        {
            m_isFire = true;
            var firstDelay = m_firstDelay;
            while (firstDelay > 0)
            {
                yield return null;
                // During the first delay the shared timer holds the remaining delay, while the
                // fill still divides by m_reloadTime.
                m_currentTimer = firstDelay -= Time.deltaTime;
            }

            while (m_isFire)
            {
                if (root != null)
                    CreateProjectile(m_startSideOffset, m_startSideAnglesOffset * m_shootAngle);
                m_currentTimer = m_reloadTime;
                // Counts down per frame and fires again once the timer drops below zero.
                while (m_currentTimer >= 0)
                {
                    yield return null;
                    m_currentTimer -= Time.deltaTime;
                }
            }
        }

        private void CreateProjectile(float localOffset = 0, float localAngleOffset = 0)
        {
            // The offset lies on the world X axis, scaled by this object's X scale: -2 at scale
            // 0.5 moves the spawn point by -1 on X.
            var offset = new Vector3(transform.localScale.x * localOffset, 0, 0);
            var projectile = Instantiate(m_projectilePrefab, root.position + offset, root.rotation);
            projectile.AddShootForce(GetDirection(localAngleOffset) * m_shootForce);
        }

        private Vector3 GetDirection(float upAngleOffset = 0)
        {
            // Not normalized, so the launch force grows with the distance to the camera.
            var direction = m_camera.transform.position - root.position;
            // Pitches the aim by m_shootAngle about the horizontal axis perpendicular to it. The
            // yaw offset is then applied about world up.
            var spreadRotation = Quaternion.AngleAxis(m_shootAngle, Vector3.Cross(direction, Vector3.up));
            var rotation = Quaternion.AngleAxis(upAngleOffset, Vector3.up);

            return rotation * spreadRotation * direction;
        }
    }
}
