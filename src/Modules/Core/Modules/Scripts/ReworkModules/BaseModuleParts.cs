/*
 * The rest of BaseModule: the arguments a module is shown with, its change events and state
 * flags, the extra bindings hook of module scenes, and the signals that report a module's life.
 */
using System;
using UniRx;
using Zenject;

namespace Modules.Core.Modules.Scripts.ReworkModules
{
    public abstract partial class BaseModule
    {
        public abstract class AbstractArgs
        {
            public bool IsBlock { get; set; }
        }

        public event Action<bool> IsShowedChanged;
        public event Action<bool> IsLoadingChanged;

        public virtual bool IsEnabled => isActiveAndEnabled;
        public bool IsControlsIsLocker => LoadingAssets.Value;

        public virtual void ExtraBindings(DiContainer container)
        {
        }

        private void SubscribeStateEvents()
        {
            Subscribe(IsShowed, value => IsShowedChanged?.Invoke(value));
            Subscribe(LoadingAssets, value => IsLoadingChanged?.Invoke(value));
        }
    }

    public class ModuleShowed
    {
        public BaseModule Target { get; set; }
    }

    public class ModuleHided
    {
        public BaseModule Target { get; set; }
    }

    public class ModuleDestroyed
    {
        public BaseModule Target { get; set; }
    }
}
