/*
 * Extends CoinsAwaiter with a getter-only Position, which can be assigned only during
 * construction.
 */
using Modules.Core.Modules.Scripts.UI.Elements;
using Zenject;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.LevelEvent.Scripts.UI
{
    public class CustomCoinsAwaiter : CoinsAwaiter
    {
        public Vector3 Position { get; }
    }
}
