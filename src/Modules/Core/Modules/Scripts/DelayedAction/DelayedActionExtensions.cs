/*
 * An extension method that starts a coroutine on the given behaviour. The coroutine waits the
 * delay in scaled seconds, then invokes the action, skipping a null action; the returned Coroutine
 * can stop it early.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Modules.Core.Modules.Scripts.DelayedAction
{
    /// <summary>
    /// Runs an action after a delay on the behaviour's coroutine.
    /// </summary>
    public static class DelayedActionExtensions
    {
        public static Coroutine StartDelayedAction(this MonoBehaviour behaviour, float delay, Action action)
        {
            return behaviour.StartCoroutine(DelayedRoutine(delay, action));
        }

        private static IEnumerator DelayedRoutine(float delay, Action action)
        {
            yield return new WaitForSeconds(delay);
            action?.Invoke();
        }
    }
}
