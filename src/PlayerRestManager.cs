using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UnityEngine;

// Posts analytics events to the studio's REST server (m_url, a setting in its asset): the event's name and
// parameters as JSON. PostResult answers "ok", or what went wrong.
public class PlayerRestManager : ScriptableObject
{
    [SerializeField] private string m_url;

    public static PlayerRestManager Instance => Resources.Load<PlayerRestManager>(nameof(PlayerRestManager));

    public async Task<string> PostResult(AnalyticsEvent analyticsEvent)
    {
        var json = JsonConvert.SerializeObject(new { name = analyticsEvent.Name, parameters = analyticsEvent.Parameters });
        Debug.Log($"[REST] POST {m_url} {json}");
        try
        {
            using var client = new HttpClient();
            var response = await client.PostAsync(m_url, new StringContent(json, Encoding.UTF8, "application/json"));
            return response.IsSuccessStatusCode ? "ok" : $"{analyticsEvent.Name}: {(int)response.StatusCode} {await response.Content.ReadAsStringAsync()}";
        }
        catch (Exception e)
        {
            return $"{analyticsEvent.Name}: {e.Message}";
        }
    }

    public async void PostEvent(AnalyticsEvent analyticsEvent)
    {
        var result = await PostResult(analyticsEvent);
        if (result != "ok")
            Debug.Log(result);
    }
}
