/*
 * Declares whether a module must wait for the loading screen.
 */
namespace Modules.Core.Modules.Scripts.Loading
{
    public interface IModuleLoadingWaiter
    {
        bool NeedWaitLoadingScreen();
    }
}
