using Zenject;

namespace Modules.Core.Modules.Scripts.Installers
{
    public class MetaCoreInstaller : Installer<MetaCoreInstaller>
    {
        public override void InstallBindings()
        {
        }
    }
}
