/*
 * Holds the country lookup result, read by Newtonsoft.Json from the dialog_type, min_age and
 * country keys. The region flags used for privacy rules are derived from the two-letter Country
 * code.
 */
using System;
using System.Collections.Generic;

namespace Raldetra.Modules.Core.Scripts.Services
{
    [Serializable]
    public class GeoData
    {
        private readonly List<string> EUROPEAN_COUNTRIES = new List<string>
        {
            "AT", "BE", "BG", "HR", "CY", "CZ", "DK", "EE", "FI", "FR", "DE", "GR", "HU", "IE", "IT", "LV", "LT", "LU",
            "MT", "NL", "PL", "PT", "RO", "SK", "SI", "ES", "SE", "IS", "LI", "NO", "GB"
        };

        public bool IsInited { get; set; }
        /// <summary>
        /// The list match is exact and case-sensitive: "FR" gives true, while "fr" or a null
        /// Country gives false.
        /// </summary>
        public bool InEu => EUROPEAN_COUNTRIES.Contains(Country);
        public bool InCn => Country == "CN";
        public bool InCalifornia => Country == "US";

        [Newtonsoft.Json.JsonProperty("dialog_type")]
        public string DialogType { get; set; }

        [Newtonsoft.Json.JsonProperty("min_age")]
        public string MinAge { get; set; }

        [Newtonsoft.Json.JsonProperty("country")]
        public string Country { get; set; }

        public override string ToString()
        {
            return $"ip api info :\r\nuniqueDeviceId:{DialogType} \r\ncountry:{Country}";
        }
    }
}
