using Raldetra.Core.Loading.Waiting;
using UnityEngine;
using Zenject;

namespace Raldetra.Core.Loading.Installers
{
    public class CoreLoadingInstaller : Installer<CoreLoadingInstaller>
    {
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.SubsystemRegistration)]
        private static void ProjectContextRegistration()
        {
            ProjectKernel.EditorPreInstall += OnPreInstallProjectContext;
        }

        private static void OnPreInstallProjectContext()
        {
            ProjectKernel.InstallProjectModule<CoreLoadingInstaller>(false);
        }

        public override void InstallBindings()
        {
            Container
                .BindInterfacesAndSelfTo<WaitersController>()
                .AsSingle();
        }
    }
}
