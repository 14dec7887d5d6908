// Stand-in for Zenject's factories: IFactory<...>, PlaceholderFactory<...> (up to three runtime
// parameters, matched to the product's constructor by type) and DiContainer.BindFactory.
using System;
using System.Linq;

namespace Zenject
{
    public interface IFactory { }
    public interface IFactory<TValue> : IFactory { TValue Create(); }
    public interface IFactory<TParam1, TValue> : IFactory { TValue Create(TParam1 param); }
    public interface IFactory<TParam1, TParam2, TValue> : IFactory { TValue Create(TParam1 param1, TParam2 param2); }
    public interface IFactory<TParam1, TParam2, TParam3, TValue> : IFactory { TValue Create(TParam1 param1, TParam2 param2, TParam3 param3); }

    internal interface IBoundFactory
    {
        BindInfo Binding { set; }
    }

    public abstract class PlaceholderFactoryBase<TValue> : IBoundFactory
    {
        [Inject] private DiContainer m_container = null;
        private BindInfo m_binding;

        BindInfo IBoundFactory.Binding { set => m_binding = value; }

        protected TValue CreateInternal(params TypeValuePair[] args)
        {
            // A factory bound without BindFactory makes its product with FromNew in the container that made it.
            m_binding ??= new BindInfo(m_container ?? throw new ZenjectException($"{GetType().Name} was not created by a container"), new[] { typeof(TValue) });
            return (TValue)m_binding.CreateValue(args.ToList());
        }

        protected static TypeValuePair Arg<T>(T value) => new TypeValuePair(typeof(T), value);
    }

    public class PlaceholderFactory<TValue> : PlaceholderFactoryBase<TValue>, IFactory<TValue>
    { public virtual TValue Create() => CreateInternal(); }

    public class PlaceholderFactory<TParam1, TValue> : PlaceholderFactoryBase<TValue>, IFactory<TParam1, TValue>
    { public virtual TValue Create(TParam1 param) => CreateInternal(Arg(param)); }

    public class PlaceholderFactory<TParam1, TParam2, TValue> : PlaceholderFactoryBase<TValue>, IFactory<TParam1, TParam2, TValue>
    { public virtual TValue Create(TParam1 param1, TParam2 param2) => CreateInternal(Arg(param1), Arg(param2)); }

    public class PlaceholderFactory<TParam1, TParam2, TParam3, TValue> : PlaceholderFactoryBase<TValue>, IFactory<TParam1, TParam2, TParam3, TValue>
    { public virtual TValue Create(TParam1 param1, TParam2 param2, TParam3 param3) => CreateInternal(Arg(param1), Arg(param2), Arg(param3)); }

    // What a BindFactory statement configures: From... describe the product, the rest the factory binding.
    public abstract class FactoryFromBinderBase<TContract, TSelf> : FromBinderGeneric<TContract> where TSelf : FactoryFromBinderBase<TContract, TSelf>
    {
        internal FactoryFromBinderBase(BindInfo info, BindInfo value) : base(info, value) { }
    }

    /// <summary>
    /// Factory binders here offer only the From methods of FromBinderGeneric. Zenject's also have
    /// FromFactory, FromIFactory and FromSubContainerResolve, among others.
    /// </summary>
    public class FactoryFromBinder<TContract> : FactoryFromBinderBase<TContract, FactoryFromBinder<TContract>>
    {
        internal FactoryFromBinder(BindInfo info, BindInfo value) : base(info, value) { }
    }

    public class FactoryFromBinder<TParam1, TContract> : FactoryFromBinderBase<TContract, FactoryFromBinder<TParam1, TContract>>
    {
        internal FactoryFromBinder(BindInfo info, BindInfo value) : base(info, value) { }
    }

    public class FactoryFromBinder<TParam1, TParam2, TContract> : FactoryFromBinderBase<TContract, FactoryFromBinder<TParam1, TParam2, TContract>>
    {
        internal FactoryFromBinder(BindInfo info, BindInfo value) : base(info, value) { }
    }

    public class FactoryFromBinder<TParam1, TParam2, TParam3, TContract> : FactoryFromBinderBase<TContract, FactoryFromBinder<TParam1, TParam2, TParam3, TContract>>
    {
        internal FactoryFromBinder(BindInfo info, BindInfo value) : base(info, value) { }
    }

    public partial class DiContainer
    {
        public FactoryFromBinder<TContract> BindFactory<TContract, TFactory>() where TFactory : PlaceholderFactory<TContract> =>
            FactoryInfos<FactoryFromBinder<TContract>>(typeof(TContract), typeof(TFactory), (i, v) => new FactoryFromBinder<TContract>(i, v));

        public FactoryFromBinder<TParam1, TContract> BindFactory<TParam1, TContract, TFactory>() where TFactory : PlaceholderFactory<TParam1, TContract> =>
            FactoryInfos(typeof(TContract), typeof(TFactory), (i, v) => new FactoryFromBinder<TParam1, TContract>(i, v));

        public FactoryFromBinder<TParam1, TParam2, TContract> BindFactory<TParam1, TParam2, TContract, TFactory>()
            where TFactory : PlaceholderFactory<TParam1, TParam2, TContract> =>
            FactoryInfos(typeof(TContract), typeof(TFactory), (i, v) => new FactoryFromBinder<TParam1, TParam2, TContract>(i, v));

        public FactoryFromBinder<TParam1, TParam2, TParam3, TContract> BindFactory<TParam1, TParam2, TParam3, TContract, TFactory>()
            where TFactory : PlaceholderFactory<TParam1, TParam2, TParam3, TContract> =>
            FactoryInfos(typeof(TContract), typeof(TFactory), (i, v) => new FactoryFromBinder<TParam1, TParam2, TParam3, TContract>(i, v));

        // The factory type is bound (one factory per binding); the product's BindInfo is not resolvable itself.
        private TBinder FactoryInfos<TBinder>(Type contract, Type factory, Func<BindInfo, BindInfo, TBinder> binder)
        {
            var value = new BindInfo(this, new[] { contract });
            var info = Register(new BindInfo(this, new[] { factory }));
            info.Scope = BindInfo.ScopeKind.Cached;
            info.Provider = (i, c, x, a, o) =>
            {
                var instance = i.Container.Create(c, a, o);
                ((IBoundFactory)instance).Binding = value;
                return instance;
            };
            return binder(info, value);
        }
    }
}
