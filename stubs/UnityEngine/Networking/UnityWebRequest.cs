// Stand-in for UnityEngine.Networking.UnityWebRequest over HttpClient: the request runs in the background
// and its operation completes on the player loop. Hosts can be pointed at this machine with the setting
// GAME_HOSTS ("host=127.0.0.1:port,other=..."), so no run or test reaches an outside address.
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public static class HostMap
    {
        // Rewrites a URL whose host is mapped by GAME_HOSTS to the mapped address (scheme becomes http).
        public static string Apply(string url)
        {
            var setting = Environment.GetEnvironmentVariable("GAME_HOSTS");
            if (string.IsNullOrEmpty(setting) || !Uri.TryCreate(url, UriKind.Absolute, out var uri))
                return url;
            var entry = setting.Split(',').Select(e => e.Split('=')).FirstOrDefault(e => e.Length == 2 && e[0].Trim() == uri.Host);
            return entry == null ? url : $"http://{entry[1].Trim()}{uri.PathAndQuery}";
        }

        public static HttpClient NewClient() => new HttpClient(new MappedHandler(new HttpClientHandler())) { Timeout = TimeSpan.FromSeconds(10) };

        private sealed class MappedHandler : DelegatingHandler
        {
            public MappedHandler(HttpMessageHandler inner) : base(inner) { }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, System.Threading.CancellationToken token)
            {
                request.RequestUri = new Uri(Apply(request.RequestUri.ToString()));
                return base.SendAsync(request, token);
            }
        }
    }

    public class DownloadHandler
    {
        public string text { get; internal set; }
        public byte[] data { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        /// <summary>
        /// Unity's Result also has a DataProcessingError value, which this stub never sets and does
        /// not define.
        /// </summary>
        public enum Result { InProgress, Success, ConnectionError, ProtocolError }

        private static readonly HttpClient s_client = HostMap.NewClient();

        public UnityWebRequest(string url)
        {
            this.url = url;
        }

        public string url { get; }
        /// <summary>
        /// A download handler exists from construction here, while Unity's constructor that takes a
        /// URL attaches none and only Get adds one.
        /// </summary>
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public Result result { get; private set; }
        public bool isNetworkError => result == Result.ConnectionError;

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);
        /// <summary>
        /// Headers are dropped in this stub, whereas Unity sends them with the request.
        /// </summary>
        public void SetRequestHeader(string name, string value) { }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var operation = new UnityWebRequestAsyncOperation();
            var task = Fetch();
            void Poll()
            {
                if (!task.IsCompleted)
                    return;
                PlayerLoop.Updated -= Poll;
                operation.CompleteNow();
            }
            PlayerLoop.Updated += Poll;
            return operation;
        }

        private async Task Fetch()
        {
            try
            {
                var response = await s_client.GetAsync(HostMap.Apply(url)).ConfigureAwait(false);
                downloadHandler.data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                downloadHandler.text = System.Text.Encoding.UTF8.GetString(downloadHandler.data);
                result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
            }
            catch (Exception)
            {
                result = Result.ConnectionError;
            }
        }

        /// <summary>
        /// Does nothing here, where Unity's Dispose frees the request's native resources.
        /// </summary>
        public void Dispose() { }
    }
}
