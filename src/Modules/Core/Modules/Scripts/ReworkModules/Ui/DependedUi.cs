/*
 * Modules that drive a UI panel through the UIManager rather than a scene of their own. Loading
 * waits one frame and then asks the manager to load the start panel. Showing registers panel data
 * and load and show callbacks before asking it to show, and hiding asks it to hide first. The
 * generic subclass injects the object it depends on and marks its bindings non-lazy so Zenject
 * creates it eagerly.
 */
using System;
using System.Collections;
using Modules.Core.Modules.Scripts.ReworkModules.Modules;
using Raldetra.Modules.Core.Scripts.Services;
using Zenject;

namespace Modules.Core.Modules.Scripts.ReworkModules.Ui {
    public abstract class DependedUi<T, TBase> : DependedUiBase where T : TBase {
        [Inject] protected T DependObject { get; private set; }

        protected override void OnAnyBindingBase(FromBinder bindingBase) {
            base.OnAnyBindingBase(bindingBase);
            bindingBase?.NonLazy();
        }

        protected override void OnBindingInherited(FromBinderNonGeneric bindingInherited) {
            base.OnBindingInherited(bindingInherited);
            bindingInherited?.NonLazy();
        }
    }

    public class DependedUiBase : BaseModule {
        [UnityEngine.SerializeField, UnityEngine.Serialization.FormerlySerializedAs("m_startScreenRef")]
        protected Utils.Addressables.PanelAssetReference m_startPanelRef;

        [Inject] protected UIManager UiManager { get; }
        protected override Type BaseClass => GetType();

        protected override void OnLoadAssets() {
            base.OnLoadAssets();
            // Without a valid addressable key nothing is loaded; only an error is logged.
            if (m_startPanelRef.RuntimeKeyIsValid()) {
                StaticCoroutine.Run(IeLoadUi());
            } else {
                UnityEngine.Debug.LogError($"DependedUi {GetType().Name} doesn't have start panel");
            }
        }

        protected override void OnShow() {
            base.OnShow();
            UiManager.AddPanel(CreatePanelData());
            // Callbacks are registered before TryShow so they are in place when it runs.
            UiManager.SetOnLoaded(m_startPanelRef.PanelId, OnUILoaded);
            UiManager.SetOnShowed(m_startPanelRef.PanelId, OnUIShowed);
            UiManager.TryShow(m_startPanelRef.PanelId);
        }

        protected virtual void OnUILoaded(bool result) { }
        protected virtual void OnUIShowed() { }

        protected override void OnHide() {
            UiManager.TryHide(m_startPanelRef.PanelId);
            base.OnHide();
        }

        /// <summary>
        /// Subclasses extend this default, built from the panel id and the key as a string, with
        /// visibility and enable flags.
        /// </summary>
        protected virtual UIPanelData CreatePanelData() {
            return UiManager.CreateDefaultPanelData(m_startPanelRef.PanelId, m_startPanelRef.RuntimeKey.ToString());
        }

        private IEnumerator IeLoadUi() {
            yield return null;
            UiManager.TryLoad(m_startPanelRef.PanelId);
        }

        protected override void OnBindingInherited(FromBinderNonGeneric bindingInherited) { }
    }
}
