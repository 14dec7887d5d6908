/*
 * One analytics back end (Firebase, Facebook, AppsFlyer, Amplitude ...), a component on its SDK
 * manager's object. Each one registers itself on Awake; Analytics hands every event to the back ends
 * whose AnalyticsType its flags name, once they are initialised, and tells them the consent state.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Raldetra.Core.Analytics
{
    public abstract class AnalyticsManager : MonoBehaviour
    {
        private static readonly List<AnalyticsManager> s_managers = new List<AnalyticsManager>();

        public static IReadOnlyList<AnalyticsManager> Managers => s_managers;

        protected abstract AnalyticsType AnalyticsType { get; }

        protected abstract bool IsInitialized { get; }

        protected virtual void Awake()
        {
            s_managers.Add(this);
        }

        protected virtual void OnDestroy()
        {
            s_managers.Remove(this);
        }

        public virtual void OnShareAnalyticsDataValueSet(AnalyticsStatus status)
        {
        }

        public void CustomEvent(string customEvent, Dictionary<string, object> customEventParams, AnalyticsType analyticsType)
        {
            if ((analyticsType & AnalyticsType) != 0 && IsInitialized)
            {
                SendEvent(customEvent, customEventParams);
            }
        }

        protected virtual void SendEvent(string customEvent, Dictionary<string, object> customEventParams = null)
        {
            Debug.Log($"[Analytics {AnalyticsType}] {customEvent} {{{string.Join(", ", customEventParams ?? new Dictionary<string, object>())}}}");
        }
    }
}
