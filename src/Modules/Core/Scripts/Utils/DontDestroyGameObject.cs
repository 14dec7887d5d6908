/*
 * Keeps the GameObject this component sits on alive across scene loads, marking it as soon as
 * Start runs.
 */
using UnityEngine;

namespace Modules.Core.Scripts.Utils
{
    public class DontDestroyGameObject : MonoBehaviour
    {
        private void Start()
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
