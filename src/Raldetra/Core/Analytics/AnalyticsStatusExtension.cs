/*
 * Only AnalyticsStatus.Enabled counts as enabled; every other value returns false.
 */
namespace Raldetra.Core.Analytics {
    public static class AnalyticsStatusExtension {
        public static bool IsEnabled(this AnalyticsStatus status) {
            return status == AnalyticsStatus.Enabled;
        }
    }
}
