/*
 * Keeps one persistent instance per subclass: the first object to run Awake claims the static slot
 * and survives scene loads.
 */
using UnityEngine;

namespace Raldetra.Core.Utils {
    public class RootSingletonManager<T> : MonoBehaviour where T : RootSingletonManager<T> {
        protected static T Instance { get; private set; }

        protected virtual void Awake() {
            if (Instance == null) {
                Instance = this as T;
                DontDestroyOnLoad(gameObject);
            }
            else {
                // Any later copy, such as one from a reloaded scene, destroys itself.
                Destroy(gameObject);
            }
        }
    }
}
