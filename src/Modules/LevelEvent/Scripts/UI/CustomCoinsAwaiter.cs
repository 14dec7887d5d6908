/*
 * A coins await of the coins panel: the coins and how many items fly, where they fly from, the panel
 * that took it (Provider) and whether it still runs. CompleteAwait reports a landing to the waiter.
 */
using Modules.Core.Modules.Scripts.UI.Elements;
using Zenject;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.LevelEvent.Scripts.UI
{
    public class CustomCoinsAwaiter : CoinsAwaiter
    {
        public Vector3 Position { get; set; }
        public double Coins { get => PreparedCoins; set => PreparedCoins = value; }
        public int Count { get; set; } = 1;
        public float CoinsInterval { get; set; }
        public bool IsRunning { get; set; } = true;
        public UIPanel Provider { get; set; }

        public void CompleteAwait(UIPanel panel)
        {
            Provider = panel;
            Callback?.Invoke();
        }
    }
}
