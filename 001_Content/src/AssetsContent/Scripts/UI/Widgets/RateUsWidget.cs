using Modules.Core.Modules.Scripts.ReworkModules;
using UnityEngine;
using Zenject;

namespace AssetsContent.Scripts.UI.Widgets {
    public class RateUsWidget : MonoBehaviour {
        [Inject] private ModulesController m_modulesController;

        private void Awake() {
            TryShowRateUsModule();
        }

        private void TryShowRateUsModule() {
            if (ModulesLoader.Instance().IsCanShow(nameof(Raldetra.Core.Utils.RateUs.Scripts.RateUsModule), null))
                m_modulesController.ShowModule(nameof(Raldetra.Core.Utils.RateUs.Scripts.RateUsModule));
        }
    }
}
