/*
 * Drives one Animator for a character: states are started by name, either now or after a delay on
 * a coroutine of this component, and bool, float and integer parameters are set on it. A speed
 * reaches the "Speed" float in one of two ways: SetBlendTreeSpeed divides it by the value from
 * SetMaxMoveSpeed, and SetFromDirection turns per-frame displacement into units per second. Init
 * picks an idle variant.
 */
using System.Collections;
using Content.Scripts.BaseCharacters.Interfaces;
using UnityEngine;

namespace Content.Scripts.BaseCharacters
{
    public class AnimationController : MonoBehaviour, ICharacterController
    {
        [SerializeField] private Animator m_animator;
        [SerializeField] private IdleAnimationType m_idleAnimationType;
        [SerializeField] private int m_idleVariantsCount;

        /// <summary>
        /// Hash of the "Index" integer parameter, computed once so Init does not hash the string on
        /// each call.
        /// </summary>
        private readonly int Index = Animator.StringToHash("Index");
        private float maxSpeed;
        
        public Animator Animator => m_animator;
        
        public void PlayAnimation(string animationName)
        {
            m_animator.Play(animationName);
        }

        public void SetMaxMoveSpeed(float speed)
        {
            maxSpeed = speed;
        }

        public void ResetAnimation(string animationName)
        {
            // Layer 0 at normalized time 0 restarts the state even when it is already playing.
            m_animator.Play(animationName, 0, 0f);
        }

        public void SetBool(string animationName, bool state)
        {
            m_animator.SetBool(animationName, state);
        }

        private void Awake()
        {
            if(m_animator == null)
                Debug.LogError($"Please assign animator. Class: [{GetType()}]");
        }

        public void PlayAnimationWithDelay(string animationName, float delay)
        {
            StartCoroutine(PlayAnimationCoroutine(animationName, delay));
        }

        private IEnumerator PlayAnimationCoroutine(string animationName, float delay)
        {
            yield return new WaitForSeconds(delay);
            PlayAnimation(animationName);
        }

        // Enemy: the walk blend from the way the agent moves this frame; returns that speed.
        public float SetFromDirection(Vector3 direction)
        {
            // Y is dropped, so height changes don't count; e.g. (0.1, 0.3, 0) over a 0.02 s frame
            // gives 0.1 / 0.02 = 5.
            var speed = new Vector3(direction.x, 0, direction.z).magnitude / Time.deltaTime;
            m_animator.SetFloat("Speed", speed);
            return speed;
        }

        // Enemy: the kill animation, then the callback.
        public void KillEnemy(System.Action onDone)
        {
            PlayAnimation("Kill");
            onDone?.Invoke();
        }

        // Enemy: the death animation (the clip's length is the animator's).
        public void PlayDeathAnimation(float duration)
        {
            PlayAnimation("Death");
        }

        public void SetBlendTreeSpeed(float speed)
        {
            m_animator.SetFloat("Speed", RemapSpeed(speed));
        }

        private float RemapSpeed(float speed)
        {
            // Needs SetMaxMoveSpeed first, because with maxSpeed 0 the float division gives
            // infinity or NaN. E.g. speed 2 with max 4 sets 0.5.
            return speed / maxSpeed;
        }
        
        public void Init()
        {
            // Random.Range on ints excludes the upper bound, so 3 variants give 0 to 2, and a
            // count of 0 gives 0.
            if (m_idleAnimationType == IdleAnimationType.Random)
                m_animator.SetInteger(Index, Random.Range(0, m_idleVariantsCount));
        }

        public void DeInit()
        {
        }

        public void OnCharacterDeath()
        {
        }

        private enum IdleAnimationType
        {
            Default,
            Random
        }
    }
}
