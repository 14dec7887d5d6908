/*
 * Fetches geo data from the configured URL on a static coroutine. It parses the JSON body with
 * Newtonsoft.Json, caches the result in GeoData and hands it to the caller's callback.
 */
using System;
using System.Collections;
using Raldetra.Modules.Core.Scripts.Services.Scripts;
using UnityEngine;
using UnityEngine.Networking;
using Zenject;

namespace Raldetra.Modules.Core.Scripts.Services
{
    public class IpApiService
    {
        [Inject] private IpApiConfig m_config;
        /// <summary>
        /// Only checks that the device reports some connection. It does not check that the lookup
        /// URL can be reached.
        /// </summary>
        public bool HasInternet => Application.internetReachability != NetworkReachability.NotReachable;
        public GeoData GeoData { get; private set; }
        public void GeoDataRequest(Action<GeoData> response)
        {
            StaticCoroutine.Run(GetRequest(response));
        }

        private IEnumerator GetRequest(Action<GeoData> response)
        {
            using (var request = UnityWebRequest.Get(m_config.URL))
            {
                yield return request.SendWebRequest();
                GeoData data = null;
                // On a network error, data stays null, so the callback gets null and the
                // cached GeoData keeps its old value. An HTTP error status is not a network
                // error, so its body is still parsed.
                // A body that does not parse also gives null.
                if (!request.isNetworkError)
                {
                    try
                    {
                        data = Newtonsoft.Json.JsonConvert.DeserializeObject<GeoData>(request.downloadHandler.text);
                        GeoData = data;
                    }
                    catch (Exception e)
                    {
                        Debug.LogWarning($"Geo data could not be read: {e.Message}");
                    }
                }

                response?.Invoke(data);
            }
        }
    }
}
