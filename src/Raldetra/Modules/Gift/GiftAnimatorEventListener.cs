/*
 * Unity calls the OnGiftOpenFinished animation event by name. This class turns that event into a
 * C# event that other code can subscribe to.
 */
using System;
using UnityEngine;

namespace Raldetra.Modules.Gift
{
    public class GiftAnimatorEventListener : MonoBehaviour
    {
        public event Action OnGiftOpenFinishedEvent;
        private void OnGiftOpenFinished()
        {
            OnGiftOpenFinishedEvent?.Invoke();
        }
    }
}
