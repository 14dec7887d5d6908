/*
 * Names of the ad failure events sent to analytics, and the plain error codes and placement they
 * carry when the ad API was not used.
 */
namespace Raldetra.Core.Ads
{
    public static class AdStatus
    {
        public const string RewardedShowFailed = "rewarded_show_failed";
        public const string FullScreenShow = "fullscreen_show_failed";
        public const string AdLoadFailed = "ad_load_failed";

        public const string Empty = "";
        public const string EmptyApiUsageError = "empty_api_usage";
    }
}
