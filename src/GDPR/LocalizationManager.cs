/*
 * A static table of text keys; Welcome_1 is a format string whose {0} the caller fills.
 */
using System.Collections.Generic;

namespace GDPR
{
    public static class LocalizationManager
    {
        public static readonly Dictionary<string, object> Localization = new Dictionary<string, object>
        {
            ["Welcome_1"] = "Welcome! To play, please confirm that you are {0} or older and accept our Terms of Use and Privacy Policy."
        };
    }
}
