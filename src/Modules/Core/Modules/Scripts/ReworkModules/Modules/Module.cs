/*
 * Module with its own scene camera and environment, whose active state follows the module's show
 * and hide lifecycle and the modules controller. Init and asset loading turn both off while the
 * controller reports a last-opened module; show turns them on and hide turns them off, and a
 * dependent module keeps them off throughout.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Zenject;

namespace Modules.Core.Modules.Scripts.ReworkModules.Modules {
    public class Module : BaseModule {
        internal bool Dependent { private get; set; }

        [SerializeField] private Camera _camera;
        [SerializeField] private GameObject _environment;
        [SerializeField] private bool _hideOnLevelEnd;
        public Camera Camera => _camera;
        public GameObject Environment => _environment;
        public bool HideOnLevelEnd => _hideOnLevelEnd;

        [Inject]
        public Context Context { get; }

        [Inject]
        private ModulesController Manager { get; }

        protected override Type BaseClass => GetType();

        public void Close() {
            Manager.HideModule(this);
        }

        protected override void OnInit() {
            base.OnInit();
            // This assignment replaces any callback another module set, so only the most recently
            // initialized module's environment tracks later changes; the immediate invoke syncs it
            // now.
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
            // Dependent overrides every requested state.
            if (Dependent) { state = false; }
            Environment.SetActive(state);
            Camera.enabled = state;
        }

        protected override void OnBindingInherited(FromBinderNonGeneric bindingInherited) { }
    }
}
