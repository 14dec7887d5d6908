/*
 * Startup step that makes sure country data is loaded. It finishes at once when there is no
 * advertising identifier or the data was already fetched. Otherwise it sends the request and
 * completes with whether a result came back.
 */
using Raldetra.Core.Commands.custom;
using Raldetra.Core.Utils;
using JetBrains.Annotations;
using Modules.Core.Scripts.Waiters;
using Zenject;

namespace Raldetra.Modules.Core.Scripts.Services
{
    [UsedImplicitly]
    public class IpApiWaiter : AbstractWaiter
    {
        [Inject] private IpApiService m_ipApiService;
        
        public override int Order => WaiterType.IpApiWaiter;

        protected override void Execute()
        {
            var uniqueDeviceId = ServicesSetup.Instance.ADD.AdvertisingIdentifier;
            // On a repeat run the cached GeoData is reused, so no second request is sent.
            if(uniqueDeviceId == null || m_ipApiService.GeoData != null)
            {
                Complete(true);
                return;
            }
            
            m_ipApiService.GeoDataRequest(response => 
            {
                // A null response, as after a network error, completes with false. The step still
                // completes rather than staying open.
                Complete(response != null);
            });
        }
    }
}
