using System.Collections;
using UnityEngine.Networking;
using UnityEngine;

namespace GDPR
{
    public class WWWTask
    {
        IEnumerator LoadData()
        {
            UnityWebRequest www = UnityWebRequest.Get(string.Empty);
            www.SetRequestHeader("Content-Type", "application/json");
            yield return www.SendWebRequest();
        }
    }
}
