/*
 * Serializable scene name and Unity load mode, single or additive, for one scene load.
 */
using System;
using UnityEngine.SceneManagement;

namespace Modules.Core.Modules.Scripts.Loading
{
    [Serializable]
    public class SceneLoadingSettings
    {
        public LoadSceneMode m_mode;
        public string m_name;
    }
}
