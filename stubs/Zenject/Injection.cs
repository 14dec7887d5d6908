// Stand-in for Zenject's injection and instantiation: constructor, field, property (get-only
// auto-properties through their backing field) and [Inject] method injection, base-class private members
// included; new objects, components, prefabs and scriptable objects, injected before their Awake.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace Zenject
{
    public partial class DiContainer
    {
        private static readonly Dictionary<Type, TypeInfo> s_types = new Dictionary<Type, TypeInfo>();

        private sealed class TypeInfo
        {
            public ConstructorInfo Constructor;
            public readonly List<(MemberInfo Member, Type Type, Action<object, object> Set)> Members = new List<(MemberInfo, Type, Action<object, object>)>();
            public readonly List<MethodInfo> Methods = new List<MethodInfo>();
        }

        public void Inject(object injectable) => InjectExplicit(injectable, null);

        /// <summary>
        /// No check follows for extra args that no member or [Inject] method takes, so an unused
        /// one passes silently, whereas Zenject throws when arguments passed to an injection go
        /// unused.
        /// </summary>
        public void InjectExplicit(object injectable, List<TypeValuePair> extraArgs)
        {
            var args = extraArgs?.ToList();
            var info = Analyze(injectable?.GetType() ?? throw new ZenjectException("Cannot inject into null"));
            foreach (var (member, type, set) in info.Members)
            {
                var context = MakeContext(member.GetCustomAttribute<InjectAttributeBase>(false), type, member.Name, injectable, false);
                if (TryResolve(context, args, out var value))
                    set(injectable, value);
                else if (!context.Optional)
                    throw Missing(context);
            }
            foreach (var method in info.Methods)
            {
                var values = method.GetParameters().Select(p => ResolveParameter(p, method.DeclaringType, injectable, args)).ToArray();
                Invoke(() => method.Invoke(injectable, values));
            }
        }

        public void InjectGameObject(GameObject gameObject)
        {
            foreach (var behaviour in gameObject.GetComponentsInChildren(typeof(MonoBehaviour), true))
                Inject(behaviour);
            Context.StateBehaviours(new[] { gameObject }).ForEach(Inject);
        }

        internal static List<TypeValuePair> ToArgs(IEnumerable<object> args) =>
            args?.Where(a => a != null).Select(a => new TypeValuePair(a.GetType(), a)).ToList();

        private InjectContext MakeContext(InjectAttributeBase attr, Type type, string name, object target, bool optional, Type targetType = null) =>
            new InjectContext(this, type, attr?.Id, optional || (attr?.Optional ?? false))
                { MemberName = name, SourceType = attr?.Source ?? InjectSources.Any, ObjectType = target?.GetType() ?? targetType, ObjectInstance = target };

        private object ResolveParameter(ParameterInfo p, Type targetType, object target, List<TypeValuePair> args)
        {
            var context = MakeContext(p.GetCustomAttribute<InjectAttributeBase>(), p.ParameterType, p.Name, target, p.HasDefaultValue, targetType);
            if (TryResolve(context, args, out var value))
                return value;
            if (p.HasDefaultValue && !(p.DefaultValue is DBNull) && !(p.DefaultValue is Missing))
                return p.DefaultValue;
            return context.Optional ? (p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null) : throw Missing(context);
        }

        private static object Invoke(Func<object> call)
        {
            try { return call(); }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        // Base class members first; a virtual [Inject] method is called once, through its first declaration.
        private static TypeInfo Analyze(Type type)
        {
            lock (s_types)
            {
                if (s_types.TryGetValue(type, out var cached))
                    return cached;
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                bool marked(MemberInfo m) => m.IsDefined(typeof(InjectAttributeBase), false);
                var info = new TypeInfo();
                var ctors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                info.Constructor = ctors.FirstOrDefault(marked)
                    ?? (ctors.Any(c => c.IsPublic) ? ctors.Where(c => c.IsPublic) : ctors).OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
                var chain = new List<Type>();
                for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                    chain.Insert(0, t);
                foreach (var t in chain)
                {
                    foreach (var field in t.GetFields(flags).Where(marked))
                        info.Members.Add((field, field.FieldType, field.SetValue));
                    foreach (var property in t.GetProperties(flags).Where(marked))
                    {
                        var backing = t.GetField($"<{property.Name}>k__BackingField", flags);
                        info.Members.Add((property, property.PropertyType, property.SetMethod != null ? property.SetValue : backing != null ? backing.SetValue
                            : throw new ZenjectException($"Cannot inject get-only property '{t.Name}.{property.Name}': it has no setter and no backing field")));
                    }
                    info.Methods.AddRange(t.GetMethods(flags).Where(m => marked(m)
                        && (m.GetBaseDefinition().DeclaringType == m.DeclaringType || !marked(m.GetBaseDefinition()))));
                }
                return s_types[type] = info;
            }
        }

        public T Instantiate<T>(params object[] extraArgs) => (T)InstantiateExplicit(typeof(T), ToArgs(extraArgs));
        public object Instantiate(Type concreteType, IEnumerable<object> extraArgs = null) => InstantiateExplicit(concreteType, ToArgs(extraArgs));
        public object InstantiateExplicit(Type concreteType, List<TypeValuePair> extraArgs) => Create(concreteType, extraArgs, null);

        // onCreated stores a scoped instance before its members are injected, so that circular field
        // dependencies between singletons resolve.
        internal object Create(Type concrete, List<TypeValuePair> args, Action<object> onCreated)
        {
            args = args?.ToList() ?? new List<TypeValuePair>();
            if (typeof(Component).IsAssignableFrom(concrete))
                throw new ZenjectException($"Cannot instantiate component '{Name(concrete)}' with new: bind it FromInstance, FromComponentInNewPrefab "
                    + "or FromComponentInHierarchy");
            if (concrete.IsAbstract || concrete.IsInterface || concrete.ContainsGenericParameters)
                throw new ZenjectException($"Cannot instantiate '{Name(concrete)}': it is abstract, an interface or an open generic; bind it To a concrete type or FromInstance/FromMethod");
            object instance;
            var ctor = Analyze(concrete).Constructor;
            if (typeof(ScriptableObject).IsAssignableFrom(concrete))
                instance = ScriptableObject.CreateInstance(concrete);
            else if (ctor == null)
                instance = concrete.IsValueType ? Activator.CreateInstance(concrete) : throw new ZenjectException($"Cannot instantiate '{Name(concrete)}': it has no constructor");
            else
            {
                var values = ctor.GetParameters().Select(p => ResolveParameter(p, concrete, null, args)).ToArray();
                instance = Invoke(() => ctor.Invoke(values));
            }
            onCreated?.Invoke(instance);
            InjectExplicit(instance, args);
            return instance;
        }

        public T InstantiateComponentOnNewGameObject<T>(string gameObjectName = null, IEnumerable<object> extraArgs = null) where T : Component =>
            (T)NewGameObjectComponent(typeof(T), gameObjectName, null, ToArgs(extraArgs));

        internal Component NewGameObjectComponent(Type type, string name, Transform parent, List<TypeValuePair> args)
        {
            var gameObject = new GameObject(name ?? type.Name);
            gameObject.SetActive(false);
            if ((parent ?? DefaultParent) != null)
                gameObject.transform.SetParent(parent ?? DefaultParent, false);
            var component = gameObject.AddComponent(type);
            InjectExplicit(component, args);
            gameObject.SetActive(true);
            return component;
        }

        public T InstantiatePrefabForComponent<T>(Object prefab) => InstantiatePrefabForComponent<T>(prefab, null, null);
        public T InstantiatePrefabForComponent<T>(Object prefab, Transform parentTransform) => InstantiatePrefabForComponent<T>(prefab, parentTransform, null);
        public T InstantiatePrefabForComponent<T>(Object prefab, Transform parentTransform, IEnumerable<object> extraArgs) =>
            (T)InstantiatePrefabForComponent(typeof(T), prefab, parentTransform, extraArgs);

        public object InstantiatePrefabForComponent(Type concreteType, Object prefab, Transform parentTransform, IEnumerable<object> extraArgs)
        {
            SpawnPrefab(prefab, parentTransform, concreteType, ToArgs(extraArgs), out var component);
            return component;
        }

        // Copies the prefab while it is inactive, injects every MonoBehaviour of the copy (extra args go to
        // the wanted component), then activates the copy so that Awake runs after injection.
        internal GameObject SpawnPrefab(Object prefab, Transform parent, Type componentType, List<TypeValuePair> args, out Component component)
        {
            var source = prefab as GameObject ?? (prefab as Component)?.gameObject;
            if (source == null)
                throw new ZenjectException($"Cannot instantiate prefab{(componentType == null ? "" : $" for '{Name(componentType)}'")}: the prefab is null");
            bool wasActive = source.activeSelf;
            source.SetActive(false);
            GameObject copy;
            try { copy = Object.Instantiate(source, parent ?? DefaultParent); }
            finally { source.SetActive(wasActive); }
            component = componentType == null ? null : copy.GetComponentsInChildren(componentType, true).FirstOrDefault();
            if (componentType != null && component == null)
            {
                Object.Destroy(copy);
                throw new ZenjectException($"Prefab '{source.name}' has no component '{Name(componentType)}'");
            }
            foreach (var behaviour in copy.GetComponentsInChildren(typeof(MonoBehaviour), true))
                InjectExplicit(behaviour, behaviour == component ? args : null);
            Context.StateBehaviours(new[] { copy }).ForEach(Inject);
            copy.SetActive(wasActive);
            return copy;
        }

        internal IEnumerable<Component> ComponentsInHierarchy(Type type, bool includeInactive)
        {
            var roots = Enumerable.Range(0, SceneManager.sceneCount).SelectMany(i => SceneManager.GetSceneAt(i).GetRootGameObjects());
            if (DefaultParent != null)
                roots = roots.Append(DefaultParent.root.gameObject);
            return roots.SelectMany(root => root.GetComponentsInChildren(type, includeInactive));
        }
    }
}
