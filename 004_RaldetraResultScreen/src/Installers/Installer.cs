using Modules.Core.Modules.Scripts.Loading;
using UnityEngine;
using Zenject;
namespace Raldetra.ResultScreen.Installers
{
    [CreateAssetMenu(fileName = "ResultScreenInstaller", menuName = "Raldetra/Modules/ResultScreen/Installer")]
    public class Installer : ScriptableModuleInstaller
    {
    }
}
