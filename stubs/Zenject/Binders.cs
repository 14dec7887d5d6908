// Stand-in for Zenject's binding statements: BindInfo (what a binding gives and how it makes it) and the
// fluent binders (To, From..., As..., WithId, When..., NonLazy).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Zenject
{
    internal delegate object Provider(BindInfo info, Type concrete, InjectContext context, List<TypeValuePair> args, Action<object> onCreated);

    internal sealed class BindInfo
    {
        internal enum ScopeKind { Transient, Cached, Single }

        public DiContainer Container;
        public List<Type> Contracts, Concretes;
        public object Id;
        public Provider Provider = (i, c, x, a, o) => i.Container.Create(c, a, o);
        public bool Creates = true;
        public object SourceKey = "new";
        public ScopeKind Scope;
        public List<TypeValuePair> Args = new List<TypeValuePair>();
        public bool NonLazy, RootResolved;
        public BindingCondition Condition;
        private Dictionary<Type, object> m_cache = new Dictionary<Type, object>();

        public BindInfo(DiContainer container, IEnumerable<Type> contracts)
        {
            Container = container;
            Contracts = contracts.ToList();
        }

        /// <summary>
        /// The context is ignored, so every prefab spawned by a binding goes under the container's
        /// default parent. This stub has no UnderTransform options, which Zenject's prefab binders
        /// offer.
        /// </summary>
        public Transform ParentFor(InjectContext context) => Container.DefaultParent;

        public List<object> GetInstances(Type contract, InjectContext context) =>
            (Concretes ?? new List<Type> { contract }).Select(c => GetInstance(c, context)).ToList();

        // AsSingle: one per concrete type and way of making it, per container; AsCached: one per statement.
        // The instance is stored before its members are injected, so circular field dependencies resolve.
        public object GetInstance(Type concrete, InjectContext context)
        {
            object key = Scope == ScopeKind.Single ? (concrete, SourceKey ?? this) : (this, concrete);
            if (Scope == ScopeKind.Single && Container.Singles.TryGetValue(key, out var single))
                return single;
            if (Scope == ScopeKind.Cached && m_cache.TryGetValue(concrete, out var cached))
                return cached;
            if (!Container.Building.Add(key))
                throw new ZenjectException($"Circular dependency: '{DiContainer.Name(concrete)}' is needed while it is being created");
            try
            {
                void Store(object o)
                {
                    if (Scope == ScopeKind.Single)
                        Container.Singles[key] = o;
                    else if (Scope == ScopeKind.Cached)
                        m_cache[concrete] = o;
                }
                var instance = Build(concrete, context, Args, Store);
                Store(instance);
                return instance;
            }
            finally
            {
                Container.Building.Remove(key);
            }
        }

        public object Build(Type concrete, InjectContext context, List<TypeValuePair> args, Action<object> onCreated)
        {
            var instance = Provider(this, concrete, context, args, onCreated);
            if (Creates || Contracts.Any(DiContainer.IsKernelContract))
                Container.Kernel.Add(instance);
            return instance;
        }

        // A factory's product: always a new object, made with the factory's arguments then the bound ones.
        public object CreateValue(List<TypeValuePair> args)
        {
            var concrete = Concretes?.FirstOrDefault() ?? Contracts[0];
            return Build(concrete, new InjectContext(Container, concrete), args.Concat(Args).ToList(), null);
        }
    }

    /// <summary>
    /// Zenject's binder of this name also offers WithArguments, CopyIntoAllSubContainers and Lazy.
    /// This stub has only the scope, condition and NonLazy calls.
    /// </summary>
    public class ScopeConcreteIdArgConditionCopyNonLazyBinder
    {
        internal readonly BindInfo Info;   // the binding: scope, id, conditions, laziness
        internal readonly BindInfo Value;  // how objects are made: the binding itself, or a factory's product

        internal ScopeConcreteIdArgConditionCopyNonLazyBinder(BindInfo info, BindInfo value)
        {
            Info = info;
            Value = value ?? info;
        }

        private ScopeConcreteIdArgConditionCopyNonLazyBinder Do(Action action)
        {
            action();
            return this;
        }

        public ScopeConcreteIdArgConditionCopyNonLazyBinder AsSingle() => Do(() => Info.Scope = BindInfo.ScopeKind.Single);
        public ScopeConcreteIdArgConditionCopyNonLazyBinder AsCached() => Do(() => Info.Scope = BindInfo.ScopeKind.Cached);
        public ScopeConcreteIdArgConditionCopyNonLazyBinder When(BindingCondition condition) => Do(() => Info.Condition = condition);
        public ScopeConcreteIdArgConditionCopyNonLazyBinder WhenInjectedInto<T>() => WhenInjectedInto(typeof(T));
        public ScopeConcreteIdArgConditionCopyNonLazyBinder WhenInjectedInto(params Type[] targets) =>
            When(c => c.ObjectType != null && targets.Any(t => t.IsAssignableFrom(c.ObjectType)));
        public ScopeConcreteIdArgConditionCopyNonLazyBinder WhenNotInjectedInto<T>() => When(c => c.ObjectType == null || !typeof(T).IsAssignableFrom(c.ObjectType));
        public ScopeConcreteIdArgConditionCopyNonLazyBinder NonLazy() => Do(() => Info.NonLazy = true);
    }

    public class FromBinder : ScopeConcreteIdArgConditionCopyNonLazyBinder
    {
        internal FromBinder(BindInfo info, BindInfo value) : base(info, value) { }

        internal ScopeConcreteIdArgConditionCopyNonLazyBinder From(Provider provider, object key, bool creates)
        {
            Value.Provider = provider;
            Value.SourceKey = key;
            Value.Creates = creates;
            return this;
        }

        // As in Zenject, the instance is not injected (unless it was queued with QueueForInject).
        public ScopeConcreteIdArgConditionCopyNonLazyBinder FromInstance(object instance)
        {
            if (instance != null)
                Value.Concretes = new List<Type> { instance.GetType() };
            return From((i, c, x, a, o) => i.Container.LazyInject(instance), instance, false);
        }

        public ScopeConcreteIdArgConditionCopyNonLazyBinder FromMethodUntyped(Func<InjectContext, object> method) => From((i, c, x, a, o) => method(x), method, false);
        public ScopeConcreteIdArgConditionCopyNonLazyBinder FromComponentInNewPrefab(Object prefab) => From((i, c, x, a, o) => Spawn(i, prefab, c, x, a), prefab, true);
        public ScopeConcreteIdArgConditionCopyNonLazyBinder FromComponentInHierarchy(bool includeInactive = true) => From((i, c, x, a, o) =>
            i.Container.ComponentsInHierarchy(c, includeInactive).FirstOrDefault()
            ?? throw new ZenjectException($"No component '{DiContainer.Name(c)}' was found in the loaded scenes"), "hierarchy", false);

        private static Component Spawn(BindInfo info, Object prefab, Type concrete, InjectContext context, List<TypeValuePair> args)
        {
            info.Container.SpawnPrefab(prefab, info.ParentFor(context), concrete, args, out var component);
            return component;
        }
    }

    public class FromBinderNonGeneric : FromBinder
    {
        internal FromBinderNonGeneric(BindInfo info, BindInfo value = null) : base(info, value) { }
    }

    public class FromBinderGeneric<TContract> : FromBinder
    {
        internal FromBinderGeneric(BindInfo info, BindInfo value = null) : base(info, value) { }

        public ScopeConcreteIdArgConditionCopyNonLazyBinder FromInstance(TContract instance) => base.FromInstance(instance);
        public ScopeConcreteIdArgConditionCopyNonLazyBinder FromMethod(Func<InjectContext, TContract> method) => FromMethodUntyped(c => method(c));
    }

    public class ConcreteIdBinderGeneric<TContract> : FromBinderGeneric<TContract>
    {
        internal ConcreteIdBinderGeneric(BindInfo info) : base(info) { }

        public ConcreteIdBinderGeneric<TContract> WithId(object identifier)
        {
            Info.Id = identifier;
            return this;
        }

        public FromBinderGeneric<TConcrete> To<TConcrete>() where TConcrete : TContract
        {
            Value.Concretes = new List<Type> { typeof(TConcrete) };
            return new FromBinderGeneric<TConcrete>(Info, Value);
        }

        public FromBinderNonGeneric To(params Type[] concreteTypes)
        {
            Value.Concretes = concreteTypes.ToList();
            return new FromBinderNonGeneric(Info, Value);
        }
    }

    public class ConcreteIdBinderNonGeneric : FromBinderNonGeneric
    {
        internal ConcreteIdBinderNonGeneric(BindInfo info) : base(info) { }

        public ConcreteIdBinderNonGeneric WithId(object identifier)
        {
            Info.Id = identifier;
            return this;
        }

        public FromBinderNonGeneric To<TConcrete>() => To(typeof(TConcrete));

        public FromBinderNonGeneric To(params Type[] concreteTypes)
        {
            Value.Concretes = concreteTypes.ToList();
            return this;
        }
    }
}
