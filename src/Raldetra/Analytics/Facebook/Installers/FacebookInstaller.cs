/*
 * Runs a debug hook, then binds the FacebookManager prefab through the base installer.
 */
using System.Diagnostics;
using Raldetra.Core.Constants;
using Raldetra.Core.Installers;
using Raldetra.Analytics.Facebook;
using Zenject;

namespace Raldetra.Analytics.Facebook.Installers
{
    public class FacebookInstaller : PrefabInstaller<FacebookManager>
    {
        public override void InstallBindings()
        {
            InitDebugVersion();

            base.InstallBindings();
        }

        /// <summary>
        /// Calls to this method compile only when the symbol named by this constant is defined.
        /// </summary>
        [Conditional(DebugDefine.DebugLogEnableWithAlert)]
        private void InitDebugVersion()
        {
        }
    }
}
