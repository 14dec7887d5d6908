/*
 * Sends a "start_click" custom event with an empty parameter dictionary to the injected analytics
 * service when TrackStartClickAnalytics is called.
 */
using Raldetra.Core.Analytics;
using Zenject;

namespace Content.Scripts.UI
{
    public class StartGameClickListener : UnityEngine.MonoBehaviour
    {
        [Zenject.Inject] protected IAnalytics Analytics { get; }
        
        public void TrackStartClickAnalytics()
        {
            Analytics.CustomEvent("start_click", new System.Collections.Generic.Dictionary<string, object>());
        }
    }
}
