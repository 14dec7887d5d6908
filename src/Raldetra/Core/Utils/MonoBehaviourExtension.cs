/*
 * Stops a coroutine only when the handle is non-null, so callers can pass a handle that was never
 * started or was already cleared.
 */
using UnityEngine;

namespace Raldetra.Core.Utils
{
    public static class MonoBehaviourExtension
    {
        public static void TryStopCoroutine(this MonoBehaviour _this, Coroutine coroutine)
        {
            if (coroutine != null)
            {
                _this.StopCoroutine(coroutine);
            }
        }
    }
}
