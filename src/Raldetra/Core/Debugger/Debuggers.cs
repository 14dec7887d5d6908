/*
 * The debug helpers that CoreInstaller binds in RALDETRA_CORE_DEBUG builds; no code calls them.
 */
namespace Raldetra.Core.Debugger
{
    public class AnalyticsDebugger
    {
    }

    public class AdsDebugger
    {
    }

    public class RemoteConfigsDebugger
    {
    }
}
