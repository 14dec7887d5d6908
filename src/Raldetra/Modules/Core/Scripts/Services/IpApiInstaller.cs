/*
 * Zenject bindings for the country lookup. The serialized config is bound as an instance, and
 * IpApiService is bound as one cached instance shared by all its injectors. IpApiWaiter is bound
 * only under its interfaces.
 */
using Raldetra.Modules.Core.Scripts.Services.Scripts;
using UnityEngine;
using Zenject;

namespace Raldetra.Modules.Core.Scripts.Services
{
    public class IpApiInstaller : MonoInstaller
    {
        [SerializeField] private IpApiConfig m_ipApiConfig;
        public override void InstallBindings()
        {
            Container.BindInstance(m_ipApiConfig);
            Container.Bind<IpApiService>().AsCached();
            Container.BindInterfacesTo<IpApiWaiter>().AsCached();
        }
    }
}
