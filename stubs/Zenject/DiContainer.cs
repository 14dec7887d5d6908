// Stand-in for Zenject's DiContainer: bindings by contract type and id, resolution through parent
// containers (List<T>/T[] members get every binding of T), and the install/finalize steps. Injection and
// instantiation are in Injection.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Zenject
{
    public partial class DiContainer
    {
        private static readonly Stack<DiContainer> s_installing = new Stack<DiContainer>();
        private static readonly Type[] s_kernelTypes =
            { typeof(IInitializable), typeof(IDisposable), typeof(ILateDisposable) };
        private static readonly Type[] s_collections =
            { typeof(List<>), typeof(IList<>), typeof(IEnumerable<>), typeof(IReadOnlyList<>), typeof(ICollection<>), typeof(IReadOnlyCollection<>) };

        private readonly Dictionary<Type, List<BindInfo>> m_bindings = new Dictionary<Type, List<BindInfo>>();
        private readonly List<BindInfo> m_ordered = new List<BindInfo>();
        private readonly List<object> m_injectQueue = new List<object>();
        internal readonly Dictionary<object, object> Singles = new Dictionary<object, object>();
        internal readonly HashSet<object> Building = new HashSet<object>();
        internal readonly Kernel Kernel;

        public DiContainer() : this(null) { }

        public DiContainer(DiContainer parent)
        {
            ParentContainer = parent;
            Kernel = new Kernel(parent?.Kernel);
            DefaultParent = parent?.DefaultParent;
        }

        public DiContainer ParentContainer { get; }
        public DiContainer[] ParentContainers => ParentContainer == null ? new DiContainer[0] : new[] { ParentContainer };
        public Transform DefaultParent { get; set; }
        public bool HasResolvedRoots { get; private set; }
        internal static DiContainer Installing => s_installing.Count > 0 ? s_installing.Peek() : null;

        public DiContainer CreateSubContainer() => new DiContainer(this);

        internal static void RunInstalling(DiContainer container, Action install)
        {
            s_installing.Push(container);
            try { install(); }
            finally { s_installing.Pop(); }
        }

        public ConcreteIdBinderGeneric<TContract> Bind<TContract>() => new ConcreteIdBinderGeneric<TContract>(Register(new BindInfo(this, new[] { typeof(TContract) })));
        public ConcreteIdBinderNonGeneric Bind(params Type[] contractTypes) => new ConcreteIdBinderNonGeneric(Register(new BindInfo(this, contractTypes)));
        public ConcreteIdBinderNonGeneric Bind(IEnumerable<Type> contractTypes) => Bind(contractTypes.ToArray());
        public FromBinderNonGeneric BindInterfacesTo<T>() => BindInterfacesTo(typeof(T));
        public FromBinderNonGeneric BindInterfacesTo(Type type) => Bind(type.GetInterfaces()).To(type);
        public FromBinderNonGeneric BindInterfacesAndSelfTo<T>() => BindInterfacesAndSelfTo(typeof(T));
        public FromBinderNonGeneric BindInterfacesAndSelfTo(Type type) => Bind(new[] { type }.Concat(type.GetInterfaces())).To(type);
        public ScopeConcreteIdArgConditionCopyNonLazyBinder BindInstance<TContract>(TContract instance) => Bind<TContract>().FromInstance(instance);

        public ConcreteIdBinderGeneric<TContract> Rebind<TContract>()
        {
            Unbind<TContract>();
            return Bind<TContract>();
        }

        public bool Unbind<TContract>() => UnbindId(typeof(TContract), null);

        public bool UnbindId(Type contract, object id)
        {
            var removed = m_bindings.TryGetValue(contract, out var list) ? list.Where(b => Equals(b.Id, id)).ToList() : new List<BindInfo>();
            removed.ForEach(info => RemoveContract(info, contract));
            return removed.Count > 0;
        }

        public bool HasBinding<TContract>() => HasBindingId(typeof(TContract), null);
        public bool HasBindingId(Type contract, object id) => Chain(this).Any(c => c.LocalMatches(new InjectContext(this, contract, id), contract).Any());

        internal BindInfo Register(BindInfo info)
        {
            m_ordered.Add(info);
            foreach (var contract in info.Contracts)
            {
                if (!m_bindings.TryGetValue(contract, out var list))
                    m_bindings[contract] = list = new List<BindInfo>();
                list.Add(info);
            }
            return info;
        }

        internal void RemoveContract(BindInfo info, Type contract)
        {
            info.Contracts.Remove(contract);
            if (m_bindings.TryGetValue(contract, out var list))
                list.Remove(info);
            if (info.Contracts.Count == 0)
                m_ordered.Remove(info);
        }

        private List<BindInfo> LocalMatches(InjectContext context, Type contract) => !m_bindings.TryGetValue(contract, out var list) ? new List<BindInfo>()
            : list.Where(b => Equals(b.Id, context.Identifier) && (b.Condition == null || b.Condition(context))).ToList();

        private static IEnumerable<DiContainer> Chain(DiContainer start)
        {
            for (var c = start; c != null; c = c.ParentContainer)
                yield return c;
        }

        private IEnumerable<DiContainer> Sources(InjectSources source) => source switch
        {
            InjectSources.Local => new[] { this },
            InjectSources.Parent => ParentContainers,
            InjectSources.AnyParent => Chain(ParentContainer),
            _ => Chain(this)
        };

        public TContract Resolve<TContract>() => (TContract)ResolveId(typeof(TContract), null);

        public object ResolveId(Type contract, object id)
        {
            var context = new InjectContext(this, contract, id);
            return TryResolve(context, null, out var value) ? value : throw Missing(context);
        }

        public List<TContract> ResolveAll<TContract>() => ResolveIdAll<TContract>(null);
        public List<TContract> ResolveIdAll<TContract>(object id) => ResolveIdAll(typeof(TContract), id).Cast<TContract>().ToList();

        public IList ResolveIdAll(Type contract, object id) =>
            MakeCollection(typeof(List<>).MakeGenericType(contract), contract, ResolveAllCore(new InjectContext(this, contract, id, true), contract));

        private List<object> ResolveAllCore(InjectContext context, Type contract) =>
            Sources(context.SourceType).SelectMany(c => c.LocalMatches(context, contract).SelectMany(b => b.GetInstances(contract, context))).ToList();

        // Extra arguments (matched by type) first, then the nearest container that binds the type, then the
        // container itself for DiContainer, then every binding of T for a List<T>/T[] member.
        internal bool TryResolve(InjectContext context, List<TypeValuePair> args, out object value)
        {
            var type = context.MemberType;
            int argIndex = args == null || context.Identifier != null ? -1 : args.FindIndex(a => type.IsAssignableFrom(a.Type));
            if (argIndex >= 0)
            {
                value = args[argIndex].Value;
                args.RemoveAt(argIndex);
                return true;
            }
            foreach (var matches in Sources(context.SourceType).Select(c => c.LocalMatches(context, type)).Where(m => m.Count > 0))
            {
                // Zenject throws whenever more than one binding matches a single-value request.
                // This stub throws only when the matches give different objects.
                var instances = matches.SelectMany(b => b.GetInstances(type, context)).ToList();
                // Several bindings of one object (a module binds itself under its type more than once) are one.
                if (instances.Distinct().Count() > 1)
                    throw new ZenjectException($"Found {instances.Count} bindings for '{Name(type)}'{IdText(context.Identifier)} where one was expected{Target(context)}");
                value = instances[0];
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(LazyInject<>))
            {
                value = Activator.CreateInstance(type, context.With(type.GetGenericArguments()[0]));
                return true;
            }
            var element = type.IsArray ? type.GetElementType()
                : type.IsGenericType && s_collections.Contains(type.GetGenericTypeDefinition()) ? type.GetGenericArguments()[0] : null;
            value = type == typeof(DiContainer) && context.Identifier == null ? this : null;
            if (value != null || element == null)
                return value != null;
            var all = ResolveAllCore(context.With(element), element);
            value = MakeCollection(type, element, all);
            return all.Count > 0 || context.Optional;
        }

        private static IList MakeCollection(Type type, Type element, List<object> items)
        {
            if (type.IsArray)
            {
                var array = Array.CreateInstance(element, items.Count);
                for (int i = 0; i < items.Count; i++)
                    array.SetValue(items[i], i);
                return array;
            }
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
            items.ForEach(item => list.Add(item));
            return list;
        }

        internal static bool IsKernelContract(Type type) => s_kernelTypes.Contains(type);

        private static ZenjectException Missing(InjectContext c) =>
            new ZenjectException($"Unable to resolve '{Name(c.MemberType)}'{IdText(c.Identifier)}{Target(c)}: nothing is bound to it in this container or its parents");

        private static string IdText(object id) => id == null ? "" : $" with id '{id}'";

        private static string Target(InjectContext c) => c.ObjectType == null ? "" :
            $" while injecting {c.MemberName} of '{Name(c.ObjectType)}'{(c.ObjectInstance is Object o && o != null ? $" on '{o.name}'" : "")}";

        internal static string Name(Type t) => t == null ? "?" : !t.IsGenericType ? t.Name
            : $"{t.Name.Split('`')[0]}<{string.Join(", ", t.GetGenericArguments().Select(Name))}>";

        public void QueueForInject(object instance)
        {
            if (HasResolvedRoots)
                Inject(instance);
            else if (!m_injectQueue.Contains(instance))
                m_injectQueue.Add(instance);
        }

        // A queued object that is resolved (FromInstance) before the queue is flushed is injected then.
        internal object LazyInject(object instance)
        {
            if (instance != null && m_injectQueue.Remove(instance))
                Inject(instance);
            return instance;
        }

        // Zenject's ResolveRoots without Initialize: injects the queued objects, then makes the NonLazy
        // bindings and those bound to a kernel interface, in binding order.
        internal void FinishInstall()
        {
            while (m_injectQueue.Count > 0)
                LazyInject(m_injectQueue[0]);
            HasResolvedRoots = true;
            var initOrder = new List<object>();
            foreach (var info in m_ordered.Where(b => !b.RootResolved && (b.NonLazy || b.Contracts.Any(IsKernelContract))).ToList())
            {
                info.RootResolved = true;
                var context = new InjectContext(this, info.Contracts.FirstOrDefault() ?? typeof(object));
                foreach (var concrete in info.Concretes ?? info.Contracts)
                {
                    var instance = info.GetInstance(concrete, context);
                    if (info.Contracts.Contains(typeof(IInitializable)))
                        initOrder.Add(instance);
                }
            }
            Kernel.Prioritize(initOrder);
        }

        /// <summary>
        /// Zenject's ResolveRoots leaves Initialize to the kernel's later start. This one calls
        /// Kernel.Initialize right after finishing the install.
        /// </summary>
        public void ResolveRoots()
        {
            FinishInstall();
            Kernel.Initialize();
        }
    }
}
