/*
 * The ads service and controller that CoreInstaller binds; no code calls them.
 */
namespace Raldetra.Core.Ads.firebase
{
    public interface IAdsService
    {
    }

    public interface IAdsController
    {
    }

    public class FirebaseAdsService : IAdsService
    {
    }

    public class FirebaseAdsController : IAdsController
    {
    }
}
