/*
 * Static helper taking a callback of one bool, built on UnityEngine.Networking.
 */
using System;
using UnityEngine.Networking;

namespace Modules.Core.Modules.Scripts.Extensions
{
    public static class NetworkExtension
    {
        public static void CheckInternetConnection(Action<bool> action)
        {
        }
    }
}
