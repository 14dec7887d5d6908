/*
 * Zenject installer that binds the serialized analytics manager and config, lets the base
 * installer set up the FirebaseManager prefab, names the resulting instance, and registers the
 * waiter.
 */
using System.Diagnostics;
using Raldetra.Core.Installers;
using UnityEngine;

namespace Raldetra.Firebase.Installers
{
    public class FirebaseInstaller : PrefabInstaller<FirebaseManager>
    {
        [SerializeField] FirebaseConfig m_firebaseConfig;
        [SerializeField] FirebaseAnalyticsManager m_analytics;

        public override void InstallBindings()
        {
            // Install my custom added service.
            Container.Bind<FirebaseAnalyticsManager>()
                .FromInstance(m_analytics);

            // Bound before the manager's prefab, which is injected with it.
            Container.Bind<FirebaseConfig>()
                .FromInstance(m_firebaseConfig);

            // Instance is only read after this call, which installs the FirebaseManager prefab.
            base.InstallBindings();

            Instance.name = "Raldetra.Firebase.FirebaseManager";

            // AsCached makes every interface of the waiter resolve to one shared instance.
            Container.BindInterfacesTo<FirebaseWaiter>().AsCached();

            InitDebugVersion();
        }

        /// <summary>
        /// The call and the method compile away unless RALDETRA_TRACE is defined.
        /// </summary>
        [Conditional("RALDETRA_TRACE")]
        private void InitDebugVersion()
        {
        }

        private static string GetFirebaseSdkVersion()
        {
            return string.Empty;
        }
    }
}
