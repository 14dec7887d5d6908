/*
 * Runs coroutines for plain classes on one hidden host object that survives scene loads.
 */
using System.Collections;
using UnityEngine;

namespace Raldetra.Modules.Core.Scripts.Services
{
    public class StaticCoroutine : MonoBehaviour
    {
        private static StaticCoroutine s_host;

        public static Coroutine Run(IEnumerator routine)
        {
            if (s_host == null)
            {
                var host = new GameObject(nameof(StaticCoroutine));
                DontDestroyOnLoad(host);
                s_host = host.AddComponent<StaticCoroutine>();
            }

            return s_host.StartCoroutine(routine);
        }
    }
}
