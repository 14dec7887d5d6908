/*
 * Handles an item's visuals and physics. Awake gathers child rigidbodies and each renderer's
 * material, sets up outlines, and makes every body kinematic and non-colliding. Activate puts the
 * active material on each listed renderer, turns outlines on and hands the bodies to physics.
 * Deactivate restores the start materials, turns outlines off, makes the bodies kinematic again
 * and re-enables NavMesh carving. SignalBus enter and exit signals separately enable or disable
 * outline drawing; they are subscribed in Awake and removed in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using Content.Scripts.Outlines;
using Content.Scripts.Signals;
using UnityEngine;
using UnityEngine.AI;
using Zenject;

namespace Content.Scripts.Game.Items.Base
{
    public class BaseItemView : MonoBehaviour
    {
        [SerializeField]
        private Transform m_exitPos;
        [SerializeField]
        private Transform m_playerPos;
        [SerializeField]
        private Transform m_cameraPos;
        [SerializeField]
        private List<Renderer> m_itemRenderers;
        [SerializeField]
        private NavMeshObstacle m_navMeshObstacle;

        [SerializeField]
        private Material m_activeMaterial;
        [SerializeField]
        private bool m_needKinematicAtStart;
        [SerializeField]
        private BaseItemVfxController m_itemVfxController;
        [SerializeField]
        private GameObject m_zone;

        private OutlineConfigurator m_outlineConfigurator;

        /// <summary>
        /// Both lists hold each renderer's material from Awake in m_itemRenderers order; the flash
        /// coroutine restores from m_defaultMaterials and SetDefaultColors from m_startMaterials.
        /// </summary>
        private List<Material> m_defaultMaterials;
        private List<Material> m_startMaterials;

        private List<Rigidbody> m_itemRigidbodies;

        [Inject]
        private SignalBus m_signalBus;

        public Transform ExitPos
        {
            get
            {
                return this.m_exitPos;
            }
        }
        public Transform PlayerPos
        {
            get
            {
                return this.m_playerPos;
            }
        }
        public Transform CameraPos
        {
            get
            {
                return this.m_cameraPos;
            }
        }

        public GameObject Zone => this.m_zone;
        protected bool IsActive { get; private set; }

        public virtual void Awake()
        {
            this.m_itemRigidbodies = new List<Rigidbody>();
            // Awake expects an OutlineConfigurator on this object or one of its children.
            this.m_outlineConfigurator = GetComponentInChildren<OutlineConfigurator>();
            this.m_outlineConfigurator.SetupOutlines(this.m_itemRenderers);
            var rigidbodys = this.GetComponentsInChildren<Rigidbody>();
            foreach (Rigidbody rigidbody in rigidbodys)
            {
                this.m_itemRigidbodies.Add(rigidbody);
            }
            this.m_defaultMaterials = new List<Material>();
            foreach (Renderer renderer in this.m_itemRenderers)
            {
                this.m_defaultMaterials.Add(renderer.material);
            }
            this.m_startMaterials = new List<Material>();
            this.m_startMaterials.AddRange(m_defaultMaterials);
            // Every body starts kinematic with collisions off, so the item stays put until
            // Activate.
            foreach (Rigidbody rigidbody in this.m_itemRigidbodies)
            {
                rigidbody.isKinematic = true;
            }
            this.DeactivateAllRigidbodies();
            // Carving cuts the obstacle out of the NavMesh so agents path around the item.
            m_navMeshObstacle.carving = true;
            this.m_signalBus.Subscribe<PlayerExitItem>(OnPlayerExitItem);

            this.m_signalBus.Subscribe<PlayerEnterItem>(OnPlayerEnterItem);
        }

        private void OnPlayerExitItem(PlayerExitItem obj)
        {
            this.m_outlineConfigurator.DisableOutlines();
        }
        
        private void OnPlayerEnterItem(PlayerEnterItem obj)
        {
            this.m_outlineConfigurator.EnableOutlines();
        }

        public virtual void ChangeMaterialOnTime(Material mat, float resetTime, int loopCount)
        {
            this.StartCoroutine(this.ChangeMaterialCoroutine(mat, resetTime, loopCount));
        }

        /// <summary>
        /// Flashes mat and the default material in turn; with resetTime 0.5 and loopCount 3 it
        /// shows mat three times for 0.5s each, with 0.5s between, taking 3s in all.
        /// </summary>
        private IEnumerator ChangeMaterialCoroutine(Material mat, float resetTime, int loopCount)
        {
            int loops = 0;
            while (true)
            {
                // A loopCount of zero or less ends at once without touching any material.
                if (loops >= loopCount)
                {
                    break;
                }
                loops ++;
                foreach (Renderer renderer in this.m_itemRenderers)
                {
                    renderer.material = mat;
                }
                yield return new WaitForSeconds(resetTime);
                var i = 0;
                foreach (Renderer renderer in this.m_itemRenderers)
                {
                    // The index matches renderers to the materials captured in Awake, so it
                    // depends on both lists keeping the same order.
                    renderer.material = this.m_defaultMaterials[i]; 
                    i++;
                }
                yield return new WaitForSeconds(resetTime);
            }
        }

        public virtual void Activate()
        {
            this.IsActive = true;
            this.ActivateAllRigidbodies();
            this.EnableView();
        }

        public virtual void Deactivate()
        {
            this.IsActive = false;
            // Only Deactivate turns carving back on; Activate leaves it as it is.
            this.m_navMeshObstacle.carving = true;
            this.DeactivateAllRigidbodies();
            this.DisableView();
        }

        public virtual void ActivateAllRigidbodies()
        {
            foreach (Rigidbody rigidbody in this.m_itemRigidbodies)
            {
                rigidbody.isKinematic = false;
                rigidbody.detectCollisions = true;
                // isKinematic has just been cleared, so the else branch runs and each body is put
                // to sleep until a force or contact wakes it.
                if (rigidbody.isKinematic)
                {
                    rigidbody.WakeUp();
                }
                else
                {
                    rigidbody.Sleep();
                }
            }
        }

        public virtual void DeactivateAllRigidbodies()
        {
            foreach (Rigidbody rigidbody in this.m_itemRigidbodies)
            {
                // Skips bodies that Unity reports as destroyed since Awake.
                if (rigidbody != null)
                {
                    rigidbody.isKinematic = true;
                    rigidbody.detectCollisions = false;
                    // isKinematic has just been set, so each body is woken here.
                    if (rigidbody.isKinematic)
                    {
                        rigidbody.WakeUp();
                    }
                    else
                    {
                        rigidbody.Sleep();
                    }
                }
            }
        }

        public virtual void DisableView()
        {
            this.SetDefaultColors();
            this.m_outlineConfigurator.SetActive(false);
        }

        public virtual void EnableView()
        {
            this.SetActiveColors();
            this.m_outlineConfigurator.SetActive(true);
        }

        public virtual void PlayEnterAnimation()
        {
        }

        public virtual void PlayExitAnimation()
        {
        }

        public virtual void PlayBreakAnimation()
        {
            this.m_itemVfxController.PlayVfx(ItemVfxType.BreakItem);
        }

        protected void SetFadeValue(float value)
        {
            foreach (Renderer renderer in this.m_itemRenderers)
            {
                // Keeps each material's RGB and replaces only alpha with value, for example 0.5
                // for half transparency.
                renderer.material.color = new Color(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b, value);
            }
        }

        protected void DeactivatePhysics(bool value)
        {
            // True makes the bodies kinematic and non-colliding, and false hands them back to
            // physics.
            if (value)
                this.DeactivateAllRigidbodies();
            else
                this.ActivateAllRigidbodies();
        }

        public virtual void SetActiveColors()
        {
            int i = 0;
            foreach (Renderer renderer in this.m_itemRenderers)
            {
                // Every renderer gets the same active material, whatever it had before.
                renderer.material = this.m_activeMaterial;
                i++;
            }
        }

        public virtual void SetDefaultColors()
        {
            int i = 0;
            foreach (Renderer renderer in this.m_itemRenderers)
            {
                // Depends on m_startMaterials having one entry per renderer in the same order, as
                // built in Awake.
                renderer.material = this.m_startMaterials[i];
                i++;
            }
        }

        public virtual void OnDestroy()
        {
            // Removes the two signal handlers added in Awake, so a destroyed view gets no further
            // outline calls.
            this.m_signalBus.Unsubscribe<PlayerExitItem>(OnPlayerExitItem);
            this.m_signalBus.Unsubscribe<PlayerEnterItem>(OnPlayerEnterItem);
        }
    }
}
