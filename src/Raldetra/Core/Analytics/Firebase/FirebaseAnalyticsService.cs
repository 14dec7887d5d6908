/*
 * The analytics service that CoreInstaller binds; no code calls it.
 */
namespace Raldetra.Core.Analytics.Firebase
{
    public interface IAnalyticsService
    {
    }

    public class FirebaseAnalyticsService : IAnalyticsService
    {
    }
}
