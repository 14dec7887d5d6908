/*
 * Binds the AppsFlyerManager prefab through the base installer, then runs the debug-only setup.
 */
using Raldetra.Core.Installers;
using UnityEngine;

namespace Raldetra.Analytics.Appsflyer.Installers
{
	public class AppsflyerInstaller : PrefabInstaller<AppsFlyerManager>
	{
		public override void InstallBindings()
		{
			base.InstallBindings();
            InitDebugVersion();
		}

        /// <summary>
        /// Calls are removed at compile time unless DEBUG_MODE is defined.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG_MODE")]
        void InitDebugVersion()
        {
        }
    }
}
