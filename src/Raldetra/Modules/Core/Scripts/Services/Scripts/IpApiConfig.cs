/*
 * Asset holding the lookup endpoint, created from the Raldetra/Configs menu and read through URL
 * by IpApiService.
 */
using UnityEngine;

namespace Raldetra.Modules.Core.Scripts.Services.Scripts
{
    [CreateAssetMenu(fileName = "IpApiConfig", menuName = "Raldetra/Configs/IpApiConfig")]
    public class IpApiConfig : ScriptableObject
    {
        [SerializeField] private string m_url;
        public string URL => m_url;
    }
}
