// Stand-in for the HTTP-client factory of Dissonance's WebSocket integration: hands on to HttpClient,
// with hosts mapped by the GAME_HOSTS setting (see UnityEngine.Networking.HostMap).
using System.Net.Http;
using UnityEngine.Networking;

namespace Dissonance.Integrations.WebSocket_Sharp
{
    public class WebSocketSessionHttpClientFactory
    {
        public HttpClient Create() => HostMap.NewClient();
    }
}
