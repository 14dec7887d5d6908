/*
 * Binds PlayerPrefsStorage as the single IStorage, and User as one instance read through
 * DataModel.Load from that storage.
 */
using Modules.Core.Modules.Scripts.Model.Common;
using Modules.Core.Modules.Scripts.Model.User;
using Raldetra.Storage;
using Zenject;

namespace Modules.Core.Modules.Scripts.Installers
{
    public class MetaCoreInstaller : Installer<MetaCoreInstaller>
    {
        public override void InstallBindings()
        {
            Container.Bind<IStorage>().To<PlayerPrefsStorage>().AsSingle();
            // FromMethod defers the load until User is first resolved, after IStorage is bound.
            Container.Bind<User>().FromMethod(context => DataModel.Load<User>(context.Container.Resolve<IStorage>())).AsSingle();
        }
    }
}
