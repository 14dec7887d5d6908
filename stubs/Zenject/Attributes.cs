// Stand-in for Zenject's attributes ([Inject], [InjectOptional]), its exception, the kernel interfaces
// (IInitializable, ILateDisposable), InjectContext and TypeValuePair.
using System;

namespace Zenject
{
    public enum InjectSources { Any, Local, Parent, AnyParent }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Parameter)]
    public abstract class InjectAttributeBase : Attribute
    {
        public object Id { get; set; }
        public bool Optional { get; set; }
        public InjectSources Source { get; set; }
    }

    public class InjectAttribute : InjectAttributeBase { }

    public class InjectOptionalAttribute : InjectAttributeBase { public InjectOptionalAttribute() => Optional = true; }
    public class ZenjectException : Exception { public ZenjectException(string message) : base(message) { } }

    public interface IInitializable { void Initialize(); }
    public interface ILateDisposable { void LateDispose(); }

    public class TypeValuePair
    {
        public TypeValuePair(Type type, object value) => (Type, Value) = (type, value);
        public Type Type { get; }
        public object Value { get; }
    }

    public delegate bool BindingCondition(InjectContext context);

    /// <summary>
    /// Unlike Zenject's InjectContext, this one has no parent context, fallback value or concrete
    /// identifier, so a binding condition sees only the member being injected and the object it
    /// goes into.
    /// </summary>
    public class InjectContext
    {
        public InjectContext(DiContainer container, Type memberType, object identifier = null, bool optional = false) =>
            (Container, MemberType, Identifier, Optional) = (container, memberType, identifier, optional);

        public DiContainer Container { get; set; }
        public Type MemberType { get; set; }
        public string MemberName { get; set; }
        public object Identifier { get; set; }
        public bool Optional { get; set; }
        public InjectSources SourceType { get; set; }
        public Type ObjectType { get; set; }
        public object ObjectInstance { get; set; }

        internal InjectContext With(Type memberType) => new InjectContext(Container, memberType, Identifier, Optional)
            { MemberName = MemberName, SourceType = SourceType, ObjectType = ObjectType, ObjectInstance = ObjectInstance };
    }
}
