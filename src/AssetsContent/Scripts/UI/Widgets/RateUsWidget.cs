using Modules.Core.Modules.Scripts.ReworkModules;
using UnityEngine;
using Zenject;

namespace AssetsContent.Scripts.UI.Widgets {
    public class RateUsWidget : MonoBehaviour {
        [Inject] private ModulesController m_modulesController;

        private bool m_started;

        private void Awake() {
            TryShowRateUsModule();
        }

        // Asked again each time the kept panel shows again, not as it is created and at once hidden and shown again.
        private void Start() {
            m_started = true;
        }

        private void OnEnable() {
            if (m_started)
                TryShowRateUsModule();
        }

        private void TryShowRateUsModule() {
            if (ModulesLoader.Instance().IsCanShow(nameof(Raldetra.Core.Utils.RateUs.Scripts.RateUsModule), null))
                m_modulesController.ShowModule(nameof(Raldetra.Core.Utils.RateUs.Scripts.RateUsModule));
        }
    }
}
