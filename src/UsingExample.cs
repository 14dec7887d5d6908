using UnityEngine;

using Dissonance.Integrations.WebSocket_Sharp;

public class UsingExample : MonoBehaviour
{
    private void OnGUI()
    {
        if (GUI.Button(new Rect(10, 10, 150, 50), "Fetch Attribution"))
            GetAttributionDetails();
    }

    private async void GetAttributionDetails()
    {
        //Create a HTTP client
        var factory = new WebSocketSessionHttpClientFactory();
        var client = factory.Create();

        //Make a request to the API (you could use JSON.Net here if you prefer!)
        var stuff = await client.GetStringAsync("https://live.service.example/api/v2/attribution");
        UnityEngine.Debug.Log(stuff);
    }
}
