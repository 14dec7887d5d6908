using System;
using DG.Tweening;
using Modules.Core.Modules.Scripts.ReworkModules.Events;
using UnityEngine;
using Zenject;

namespace Modules.Core.Modules.Scripts.ReworkModules.Modules {
    public class Module : BaseModule {
        internal bool Dependent { private get; set; }

        [SerializeField] private Camera _camera;
        [SerializeField] private GameObject _environment;
        public Camera Camera => _camera;
        public GameObject Environment => _environment;

        [Inject]
        public Context Context { get; }

        protected override Type BaseClass => typeof(Module<>);

        protected override void OnInit() {
            base.OnInit();
            Manager.OnLastModuleChange = () => Environment.SetActive(!Manager.LastOpened);
            Manager.OnLastModuleChange?.Invoke();
        }

        protected override void OnLoadAssets() {
            base.OnLoadAssets();
            SetState(!Manager.LastOpened);
        }

        protected override void OnShow() {
            base.OnShow();
            SetState(true);
        }

        protected override void OnHide() {
            base.OnHide();
            SetState(false);
        }

        private void SetState(bool state) {
            if (Dependent) { state = false; }
            Environment.SetActive(state);
            Camera.enabled = state;
        }

        protected override void OnBindingInherited(FromBinderNonGeneric bindingInherited) { }
    }
}
