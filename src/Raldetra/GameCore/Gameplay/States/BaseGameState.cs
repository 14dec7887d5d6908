/*
 * Base for the game flow states that run as Animator state behaviours. The sealed Unity callbacks
 * wrap each state visit, and subclasses override only the OnInit, OnEnter, OnExit and OnUpdate
 * hooks and the five event handlers. While a state is active, it listens for state-complete, level
 * complete, fail, restart and return-to-menu events. Each default handler answers by setting the
 * matching Animator trigger, so the controller's transitions pick the next state.
 */
using Raldetra.GameCore.Gameplay.Interfaces;
using Raldetra.GameCore.Gameplay.Loader;
using Raldetra.GameCore.Main;
using Raldetra.GameCore.Model;
using Modules.Core.Modules.Scripts.Model.User;
using UnityEngine;
using Zenject;

namespace Raldetra.GameCore.Gameplay.States
{
    public class BaseGameState : StateMachineBehaviour
    {
        [Inject] private ILevelExit m_levelExit;
        [Inject] private IStateComplete m_stateComplete;
        private bool m_isOnState;
        private bool m_isInit;
        protected bool IsOnState => m_isOnState;
        
        [Inject] protected ILevelResult LevelResult { get; }
        [Inject] protected IGameState GameState { get; }
        [Inject] protected GameCoreConfig GameConfig { get; }
        
        [Inject] protected DataModel GameCoreDataModel { get; }
        [Inject] protected LevelLoader LevelLoader { get; }
        [Inject] protected User User { get; }
        [Inject] private IGameStateListener GameStateListener { get; }

        protected Animator Animator { get; private set; }

        public sealed override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Runs once per behaviour instance, on the first entry; later entries reuse the stored
            // Animator.
            if (!m_isInit)
            {
                OnInit(animator);
                m_isInit = true;
            }

            m_isOnState = true;

            // Handlers are attached only while the state is active and are removed in OnStateExit,
            // so events raised while another state runs don't reach this one.
            m_stateComplete.OnStateCompleteEvent += OnStateComplete;
            LevelResult.OnLevelCompleteEvent += OnLevelComplete;
            LevelResult.OnLevelFailEvent += OnLevelFail;
            LevelResult.OnLevelRestartEvent += OnLevelRestart;
            m_levelExit.OnReturnToMenuEvent += OnReturnToMenu;
            // The listener hears about entry after the handlers are attached but before the
            // subclass's OnEnter runs.
            GameStateListener.OnStateEnter(this);
            
            OnEnter();
        }

        public sealed override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            m_isOnState = false;

            m_stateComplete.OnStateCompleteEvent -= OnStateComplete;
            LevelResult.OnLevelCompleteEvent -= OnLevelComplete;
            LevelResult.OnLevelFailEvent -= OnLevelFail;
            LevelResult.OnLevelRestartEvent -= OnLevelRestart;
            m_levelExit.OnReturnToMenuEvent -= OnReturnToMenu;
            
            // Subclass cleanup runs after the handlers are detached and before the listener is
            // told of the exit.
            OnExit();

            GameStateListener.OnStateExit(this);
        }

        public sealed override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            OnUpdate();
        }

        /// <summary>
        /// Overrides must call this base version, or Animator stays null and every default handler
        /// below fails when it sets a trigger.
        /// </summary>
        protected virtual void OnInit(Animator animator)
        {
            Animator = animator;
        }
        protected virtual void OnEnter() { }
        protected virtual void OnExit() { }
        protected virtual void OnUpdate() { }
        
        protected virtual void OnStateComplete() => Animator.SetTrigger(Constants.GameState.OnNext);
        protected virtual void OnLevelRestart() => Animator.SetTrigger(Constants.GameState.OnLevelRestart);
        protected virtual void OnLevelComplete() => Animator.SetTrigger(Constants.GameState.OnLevelComplete);
        protected virtual void OnLevelFail() => Animator.SetTrigger(Constants.GameState.OnLevelFail);
        protected virtual void OnReturnToMenu() => Animator.SetTrigger(Constants.GameState.ToMenu);
    }
}
