using System;
using System.Linq;
using Raldetra.Core.Enums;
using Raldetra.Core.UI;
using Raldetra.Core.Utils;
using Modules.Core.Modules.Scripts.ReworkModules.Modules;
using Modules.Core.Modules.Scripts.ReworkModules.View;
using UniRx;
using UnityEngine;
using Zenject;

namespace Modules.Core.Modules.Scripts.ReworkModules
{
    public abstract partial class BaseModule : MonoBehaviour
    {
        protected abstract Type BaseClass { get; }

        public SubscriptionStage CurrentSubscriptionStage { get; private set; }
        public AbstractArgs BaseArgs { get; private set; }
        public string TypeName => BaseClass.Name;
        public BoolReactiveProperty LoadingAssets { get; } = new BoolReactiveProperty();
        public BoolReactiveProperty IsShowed { get; } = new BoolReactiveProperty();

        private SubscribersContainer SubscribersContainer { get; } = new SubscribersContainer();

        private Action<bool, BaseModule> m_loadCallback;
        private Action m_showCallback;

        [Inject]
        private SignalBus m_signalBus;

        [Inject]
        private void Init()
        {
            CurrentSubscriptionStage = SubscriptionStage.Show;
            SubscribeStateEvents();
            OnInit();
        }

        private void OnDestroy()
        {
            if (CurrentSubscriptionStage == SubscriptionStage.Show)
            {
                m_signalBus.Fire(new ModuleDestroyed {Target = this});
                OnDeInit();
                FreeSubscribers();
            }
        }

        /// <summary>
        /// Command to application core that module was inited
        /// </summary>
        protected virtual void OnInit()
        {
        }

        /// <summary>
        /// Command to application core that module was de-inited
        /// </summary>
        protected virtual void OnDeInit()
        {
        }

        /// <summary>
        /// Start function for resource addressables loading (load prefabs and addons)
        ///  </summary>
        /// <param name="args">Module arguments if null use CreateDefaultArgs method</param>
        /// <param name="callback">Addressables loading complete callback</param>
        public void LoadAssets(AbstractArgs args = null, Action<bool, BaseModule> callback = null)
        {
            LoadingAssets.Value = true;
            BaseArgs = args ?? CreateDefaultArgs();
            m_loadCallback = callback;

            OnLoadAssets();
        }

        /// <summary>
        /// Showing function
        /// </summary>
        /// <param name="showCallback">Callback when showing complete</param>
        public void Show(Action showCallback = null)
        {
            m_showCallback = showCallback;

            OnShow();

            OnShowed();
            m_showCallback?.Invoke();
            m_showCallback = null;

            m_signalBus.Fire(new ModuleShowed {Target = this});
        }

        /// <summary>
        /// Callback function for addressables loading system
        /// </summary>
        /// <param name="result">is load addressables was successful</param>
        public void OnAssetsLoaded(bool result)
        {
            m_loadCallback?.Invoke(result, this);
            m_loadCallback = null;

            LoadingAssets.Value = false;
        }

        /// <summary>
        /// Show complete callback
        /// </summary>
        public void OnShowed()
        {
            IsShowed.Value = true;
        }

        /// <summary>
        /// Default module arguments creation if required
        /// </summary>
        protected virtual AbstractArgs CreateDefaultArgs()
        {
            return null;
        }

        /// <summary>
        /// Override in subclasses
        /// </summary>
        protected virtual void OnLoadAssets()
        {
            OnAssetsLoaded(true);
        }

        /// <summary>
        /// Override in subclasses
        /// </summary>
        protected virtual void OnShow()
        {
        }

        /// <summary>
        /// Invoking module to hide
        /// </summary>
        public void Hide()
        {
            IsShowed.Value = false;
            OnHide();

            m_signalBus.Fire(new ModuleHided {Target = this});
        }

        /// <summary>
        /// Override in subclasses
        /// </summary>
        protected virtual void OnHide()
        {
        }

        /// <summary>
        /// Subscribe function for UnityReact library usage
        /// </summary>
        /// <param name="reactProp">ReactProperty for subscribing</param>
        /// <param name="callback">callback function for subscribing</param>
        /// <typeparam name="T">generic type of reactProp and callback function</typeparam>
        protected void Subscribe<T>(IObservable<T> reactProp, Action<T> callback)
        {
            Subscribe(reactProp, callback, null);
        }

        protected void Subscribe<T>(IObservable<T> reactProp, Action<T> callback, object subscriptionKey = null)
        {
            SubscribersContainer.Subscribe(reactProp, callback, subscriptionKey);
        }

        /// <summary>
        /// Not null key subscribers clearing function
        /// </summary>
        protected void FreeSubscribers()
        {
            SubscribersContainer.CleanSubscribers();
        }

        /// <summary>
        /// User key typed subscribers clearing
        /// </summary>
        /// <param name="subscriptionKey">user defined subscription key</param>
        protected void FreeSubscribers(object subscriptionKey)
        {
            SubscribersContainer.UnsubscribeByKey(subscriptionKey);
        }
        
        public DiContainer Container { get; private set; }

        /// <summary>
        /// Module MonoInstall function replacement for scene purposes
        /// </summary>
        /// <param name="container">DiContainer owner module</param>
        public void InstallBindings(DiContainer container)
        {
            Container = container;

            var bindingBase = Container.Bind(BaseClass);
            OnBindingBase(bindingBase);
            bindingBase.FromInstance(this).AsSingle();

            var bindingInherited = Container.Bind(BaseClass.BaseType);
            OnBindingInherited(bindingInherited);
            bindingInherited.FromInstance(this).AsSingle();

            var bindingInterfaces = Container.Bind(GetType()
                .GetInterfaces()
                .Where(c => c != BaseClass && c != BaseClass.BaseType));
            OnBindingBaseInterfaces(bindingInterfaces);
            bindingInterfaces.FromInstance(this).AsSingle();

            var bindingTypeId = Container.Bind(BaseClass).WithId(this);
            OnBindingBaseWithId(bindingTypeId);
            bindingTypeId.FromInstance(this).AsSingle();

            var bindingAny = Container.Bind(GetType());
            OnAnyBindingBase(bindingAny);
            bindingAny.FromInstance(this).AsSingle();
        }

        /// <summary>
        /// Override it for special bindings with base type
        /// </summary>
        /// <param name="bindingBase">Binding instance</param>
        protected virtual void OnBindingBase(FromBinder bindingBase)
        {
        }

        /// <summary>
        /// Override it for special bindings with interfaces
        /// </summary>
        /// <param name="bindingBase">Binding instance</param>
        protected virtual void OnBindingBaseInterfaces(FromBinder bindingBase)
        {
        }

        /// <summary>
        /// Override it for special bindings with id
        /// </summary>
        /// <param name="bindingBase">Binding instance</param>
        protected virtual void OnBindingBaseWithId(FromBinder bindingBase)
        {
        }

        /// <summary>
        /// Override it for special bindings with self type and others
        /// </summary>
        /// <param name="bindingBase">Binding instance</param>
        protected virtual void OnAnyBindingBase(FromBinder bindingBase)
        {
        }

        protected abstract void OnBindingInherited(FromBinderNonGeneric bindingInherited);
    }
}
