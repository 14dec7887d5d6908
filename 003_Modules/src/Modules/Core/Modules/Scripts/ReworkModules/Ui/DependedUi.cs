using System;
using System.Collections;
using Modules.Core.Modules.Scripts.ReworkModules.Modules;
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
        protected override Type BaseClass => typeof(DependedUi<,>);

        protected override void OnLoadAssets() {
            base.OnLoadAssets();
            if (m_startPanelRef.RuntimeKeyIsValid()) {
                MainThread.Instance().StartCoroutine(IeLoadUi());
            } else {
                UnityEngine.Debug.LogError($"DependedUi {GetType().Name} doesn't have start panel");
            }
        }

        protected override void OnShow() {
            base.OnShow();
            UiManager.AddPanel(CreatePanelData());
            UiManager.SetOnLoaded(m_startPanelRef.Name, OnUILoaded);
            UiManager.SetOnShowed(m_startPanelRef.Name, OnUIShowed);
            UiManager.TryShow(m_startPanelRef.Name);
        }

        protected virtual void OnUILoaded(bool result) { }
        protected virtual void OnUIShowed() { }

        protected override void OnHide() {
            UiManager.TryHide(m_startPanelRef.Name);
            base.OnHide();
        }

        protected virtual UIPanelData CreatePanelData() {
            return UiManager.CreateDefaultPanelData(m_startPanelRef.Name, m_startPanelRef.RuntimeKey.ToString());
        }

        private IEnumerator IeLoadUi() {
            yield return null;
            UiManager.TryLoad(m_startPanelRef.Name);
        }

        protected override void OnBindingInherited(FromBinderNonGeneric bindingInherited) { }
    }
}
