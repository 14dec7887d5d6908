/*
 * Payload of an ad failure event: the SDK's error code and the placement that asked for the ad.
 */
namespace Raldetra.Core.Ads
{
    public class AdFailedImpression
    {
        public string ErrorCode { get; set; }
        public string Placement { get; set; }
    }
}
