/*
 * Asset holding the outline settings list that OutlineConfigurator searches by OutlineType to
 * style its outlines.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Content.Scripts.Outlines
{
    [CreateAssetMenu(fileName = "OutlineConfig", menuName = "Scriptable Objects/OutlineConfig")]
    public class OutlineConfig : ScriptableObject
    {
        [SerializeField] private List<OutlineSettings> m_outlineSettingsList;
        
        public List<OutlineSettings> OutlineSettingsList => m_outlineSettingsList;
    }
}
