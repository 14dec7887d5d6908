/*
 * Sends a GET request to a URL on a coroutine that the injected async processor runs. A successful
 * reply's body is parsed from JSON into a GdprResponse and passed to the callback; any other
 * outcome passes null.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

namespace GDPR
{
    public class WWWTask
    {
        private readonly IAsyncProcessor asyncProcessor;

        public WWWTask(IAsyncProcessor asyncProcessor)
        {
            this.asyncProcessor = asyncProcessor;
        }

        public void WebRequest(string url, Action<GdprResponse> onResponse)
        {
            asyncProcessor.StartAsync(GetRegion(url, onResponse));
        }


        private IEnumerator GetRegion(string url, Action<GdprResponse> onResponse)
        {
            var webRequest = UnityWebRequest.Get(url);
            webRequest.SetRequestHeader("Content-Type", "application/json");
            yield return webRequest.SendWebRequest();

            // Only Success is parsed; connection, protocol and data-processing errors all end in
            // onResponse(null).
            if (webRequest.result == UnityWebRequest.Result.Success)
            {
                var response = JsonUtility.FromJson<GdprResponse>(webRequest.downloadHandler.text);
                onResponse(response);
            }
            else
            {
                onResponse(null);
            }
        }
    }
}
