/*
 * The ad-revenue signal: ApplovinAdManager fires one each time the SDK reports a paid ad.
 */
namespace Raldetra.Ads.Applovin
{
    public class AdvertiseEvent
    {
        public string adType;
        public string adFormat;
        public string adSource;
        public string networkName;
        public string adPlacement;
    }
}
