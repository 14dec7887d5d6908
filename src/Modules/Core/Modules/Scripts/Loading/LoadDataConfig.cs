/*
 * ScriptableObject exposing an inspector-set module name and an overridable GetRunnable that
 * yields an AbstractCommand.
 */
using UnityEngine;

namespace Modules.Core.Modules.Scripts.Loading
{
    [System.Serializable]
    public class LoadDataConfig : ScriptableObject
    {
        [SerializeField] private string moduleName;
        public string ModuleName => moduleName;

        public virtual Raldetra.Core.Commands.AbstractCommand GetRunnable()
        {
            return default;
        }
    }
}
