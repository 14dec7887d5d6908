/*
 * Settings of the studio's development builds (WRM_DEV), bound by RaldetraAdsInstaller.
 */
namespace Raldetra.Core
{
    public class DevSettings
    {
    }
}
