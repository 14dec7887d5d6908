/*
 * ScriptableObject base whose subclasses decide whether a module can be shown, given optional
 * args.
 */
using UnityEngine;

namespace Modules.Core.Modules.Scripts.ReworkModules.Modules
{
    public abstract class ModuleShowValidator : ScriptableObject
    {
        public abstract bool CanShow(BaseModule.AbstractArgs args = null);
    }
}
