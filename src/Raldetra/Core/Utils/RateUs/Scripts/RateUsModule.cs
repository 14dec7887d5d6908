/*
 * Keeps a persistent PlayerPrefs integer flag that says whether the rate-us prompt may still be
 * offered.
 */
using Raldetra.Core.Ads;
using Raldetra.Core.Analytics;
using Modules.Core.Modules.Scripts.Model.User;
using Modules.Core.Modules.Scripts.ReworkModules;
using Modules.Core.Modules.Scripts.ReworkModules.Modules;
using Modules.Core.Modules.Scripts.ReworkModules.Ui;
using UnityEngine;
using Zenject;

namespace Raldetra.Core.Utils.RateUs.Scripts {
    public class RateUsModule : Module {
        public const string PlayerPrefsIsRateUsAvailable = "is_rate_us_available";

        public static bool IsRateUsAvailable {
            // A missing key reads as 1, so the prompt counts as available until something stores
            // false.
            get => PlayerPrefs.GetInt(PlayerPrefsIsRateUsAvailable, 1) == 1;
            set => PlayerPrefs.SetInt(PlayerPrefsIsRateUsAvailable, value ? 1 : 0);
        }
    }
}
