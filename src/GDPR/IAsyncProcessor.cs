/*
 * Starts a Unity coroutine from an enumerator and returns its Coroutine handle.
 */
using UnityEngine;

namespace GDPR
{
    public interface IAsyncProcessor
    {
        Coroutine StartAsync(System.Collections.IEnumerator coroutine);
    }
}
