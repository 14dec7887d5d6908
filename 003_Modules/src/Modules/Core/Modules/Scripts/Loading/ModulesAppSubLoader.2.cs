using Raldetra.Modules.Core.Scripts.Interfaces;
using UnityEngine;
using UnityEngine.UI;

namespace Modules.Core.Modules.Scripts.Loading
{
    public class ModulesAppSubLoader : IAppSubLoader
    {
    }
}
