/*
 * Holds one string constant, ModuleName, with the value "GDPR".
 */
namespace GDPR
{
    public static class UrlHelper
    {
        public const string ModuleName = "GDPR";
    }
}
