/*
 * Base for a character object. Awake logs each missing reference and then runs Initialize, which
 * gathers every ICharacterController on this object and its children, inactive ones included, and
 * calls Init on each. OnDestroy runs DeInitialize, which calls DeInit on the same list and empties
 * it. The life state is held here but changed only by subclasses through SetCharacterState, and
 * IsAlive reads it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using Zenject;

namespace Content.Scripts.BaseCharacters
{
    public class BaseCharacterController : MonoBehaviour
    {
        [SerializeField] private AnimationController m_animationController;
        [SerializeField] private CharacterVfxController m_vfxController;
        [SerializeField] private CharacterView m_characterView;
        [SerializeField] private UnityEvent m_onDeath;
        [Inject] protected SignalBus m_signalBus;
        
        private CharacterState m_state;
        private System.Collections.Generic.List<Interfaces.ICharacterController> m_controllers;

        protected AnimationController AnimationController => m_animationController;
        protected CharacterVfxController VfxController => m_vfxController;
        public CharacterState State => m_state;
        /// <summary>
        /// Only Enabled counts as alive; until SetCharacterState is called, the state is the enum's
        /// default value.
        /// </summary>
        public bool IsAlive => m_state == CharacterState.Enabled;
        public CharacterView View => m_characterView;

        public virtual void DisableView()
        {
            m_characterView.gameObject.SetActive(false);
        }
        
        public virtual void EnableView()
        {
            m_characterView.gameObject.SetActive(true);
        }
        
        public void ChangeViewMaterialWithReset(Material mat, float resetTime, int loopCount)
        {
            m_characterView.ChangeMaterialOnTime(mat, resetTime, loopCount);
        }

        public virtual void Awake()
        {
            // These checks only log, so a missing reference fails later when it is used.
            if (m_animationController == null)
                Debug.LogError(
                    $"[{gameObject.name}] Please assign AnimationController in. Class[{this.GetType().Name}]");
            
            if (m_vfxController == null)
                Debug.LogError(
                    $"[{gameObject.name}] Please assign m_vfxController in. Class[{this.GetType().Name}]");
            
            if (m_characterView == null)
                Debug.LogError(
                    $"[{gameObject.name}] Please assign CharacterView in. Class[{this.GetType().Name}]");
            
            if(m_signalBus == null)
                Debug.LogError($"[{gameObject.name}] Please inject m_signalBus in. Class[{this.GetType().Name}]");
            
            Initialize();
        }

        protected void SetCharacterState(CharacterState state)
        {
            m_state = state;
        }
        
        /// <summary>
        /// Overrides should call the base method; otherwise no controller gets Init, and
        /// DeInitialize later iterates a null list.
        /// </summary>
        protected virtual void Initialize()
        {
            InitializeControllers();
        }
        
        protected virtual void DeInitialize()
        {
            DeInitializeControllers();
        }

        public virtual void OnDeath()
        {
            // Invokes the listeners assigned in the inspector and does not change the state.
            m_onDeath?.Invoke();
        }

        private void InitializeControllers()
        {
            // The list is a copy, so controllers added to the hierarchy later are not included.
            m_controllers = new System.Collections.Generic.List<Interfaces.ICharacterController>(
                GetComponentsInChildren<Interfaces.ICharacterController>(true));
            
            foreach (var controller in m_controllers)
                controller.Init();
        }

        private void DeInitializeControllers()
        {
            foreach (var controller in m_controllers)
                controller.DeInit();
            
            // Clearing drops the references, so a second DeInitialize calls nothing.
            m_controllers.Clear();
        }

        public virtual void OnDestroy()
        {
            DeInitialize();
        }
    }
}
