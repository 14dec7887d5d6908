// Stand-in for Zenject's LazyInject<T>: a member of this type is resolved on the first read of Value,
// from the container (and context) that injected it.
namespace Zenject
{
    public class LazyInject<T>
    {
        private readonly InjectContext m_context;
        private bool m_resolved;
        private T m_value;

        public LazyInject(InjectContext context) => m_context = context;

        public T Value
        {
            get
            {
                if (!m_resolved)
                {
                    m_value = (T)m_context.Container.ResolveId(typeof(T), m_context.Identifier);
                    m_resolved = true;
                }
                return m_value;
            }
        }
    }
}
