/*
 * Allows the show only when RateUsModule.IsRateUsAvailable is true and the user's current level
 * number equals one of the configured RateUsShowAt numbers; the args are ignored.
 */
using System.Runtime.InteropServices;
using Modules.Core.Modules.Scripts.Model.User;
using static Modules.Core.Modules.Scripts.ReworkModules.BaseModule;
using Modules.Core.Modules.Scripts.ReworkModules.Modules;
using UnityEngine;
using Zenject;

namespace Raldetra.Core.Utils.RateUs.Scripts {
    [CreateAssetMenu(fileName = "RateUsValidator", menuName = "Modules/Raldetra/RateUs Validator")]
    public class Validator : ModuleShowValidator {
        [Inject]
        private RateUsConfig m_rateUsConfig;

        [Inject]
        private User m_user;

        public override bool CanShow([Optional] AbstractArgs args) {
            if (!RateUsModule.IsRateUsAvailable) return false;

            // An empty RateUsShowAt gives false every time; with entries 5 and 10, level 5 passes
            // and level 6 does not.
            foreach (var showAt in m_rateUsConfig.RateUsShowAt) {
                if (m_user.Data.CurrentLevelNumber == showAt) return true;
            }

            return false;
        }
    }
}
