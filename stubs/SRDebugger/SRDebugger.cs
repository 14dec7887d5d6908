// Stand-in for SRDebugger, the in-game options panel (SRDebug.Instance, SRDebugger.Internal.Service, the
// options and pinned-UI services). An option container's public readable properties (settable unless
// read-only) and public parameterless void methods are its options; the category is the member's
// System.ComponentModel.CategoryAttribute (else "Default"), the name its DisplayNameAttribute (else the
// member's name). Nothing is drawn: the start program lists the pinned options and runs one by name
// (Invoke for a method, SetOption for a property), each run logged.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using SRDebugger;
using SRDebugger.Services;
using UnityEngine;

public static class SRDebug
{
    private static OptionsService s_instance;

    /// <summary>
    /// The service, with all its options and pins, is dropped on each PlayerLoop.Resetting, so the
    /// next SRDebug.Instance or Service access builds an empty one.
    /// </summary>
    static SRDebug() => PlayerLoop.Resetting += () => s_instance = null;

    public static IDebugService Instance => Service;

    internal static OptionsService Service => s_instance ??= new OptionsService();
}

namespace SRDebugger
{
    public sealed class OptionDefinition
    {
        internal OptionDefinition(object container, MemberInfo member)
        {
            Container = container;
            Property = member as PropertyInfo;
            Method = member as MethodInfo;
            Name = member.GetCustomAttribute<DisplayNameAttribute>()?.DisplayName ?? member.Name;
            Category = member.GetCustomAttribute<CategoryAttribute>()?.Category ?? "Default";
        }

        public string Name { get; }
        public string Category { get; }
        public object Container { get; }
        public PropertyInfo Property { get; }
        public MethodInfo Method { get; }
        public bool IsMethod => Method != null;
        public bool IsProperty => Property != null;
        public bool IsReadOnly => Property != null && Property.SetMethod?.IsPublic != true;

        // The property's current value as text ("" for a method).
        public string Value
        {
            get
            {
                if (Property == null)
                    return "";
                try
                {
                    return Convert.ToString(Property.GetValue(Container), CultureInfo.InvariantCulture) ?? "null";
                }
                catch (Exception e)
                {
                    return $"<{(e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e).GetType().Name}>";
                }
            }
        }

        internal void Invoke()
        {
            Debug.Log($"[SRDebugger] {Category}/{Name}()");
            Method.Invoke(Container, null);
        }

        internal void SetValue(string text)
        {
            var value = Parse(text, Property.PropertyType);
            Debug.Log($"[SRDebugger] {Category}/{Name} = {Convert.ToString(value, CultureInfo.InvariantCulture)}");
            Property.SetValue(Container, value);
        }

        private static object Parse(string text, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            text = text?.Trim() ?? "";
            if (type == typeof(string))
                return text;
            // Worked through: "On" and "1" give true, "no" and "0" give false, and anything else
            // goes to bool.Parse, so "True" gives true while "maybe" throws a FormatException,
            // which SetOption reports as not a value of the option.
            if (type == typeof(bool))
                return text == "1" || text.Equals("on", StringComparison.OrdinalIgnoreCase) || text.Equals("yes", StringComparison.OrdinalIgnoreCase)
                    || !(text == "0" || text.Equals("off", StringComparison.OrdinalIgnoreCase) || text.Equals("no", StringComparison.OrdinalIgnoreCase)) && bool.Parse(text);
            if (type.IsEnum)
                return Enum.Parse(type, text, true);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }

    internal sealed class OptionsService : IDebugService, IOptionsService, IPinnedUIService
    {
        private readonly List<OptionDefinition> m_options = new List<OptionDefinition>();
        private readonly List<OptionDefinition> m_pinned = new List<OptionDefinition>();

        public ICollection<OptionDefinition> Options => m_options.AsReadOnly();
        public IReadOnlyList<OptionDefinition> PinnedOptions => m_pinned.AsReadOnly();
        public void AddOptionContainer(object obj)
        {
            if (obj == null || m_options.Any(o => ReferenceEquals(o.Container, obj)))
                return;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
            var type = obj.GetType();
            foreach (var property in type.GetProperties(flags))
                if (property.GetMethod?.IsPublic == true && property.GetIndexParameters().Length == 0 && property.DeclaringType != typeof(object))
                    m_options.Add(new OptionDefinition(obj, property));
            foreach (var method in type.GetMethods(flags))
                if (!method.IsSpecialName && !method.IsGenericMethod && method.GetParameters().Length == 0 && method.ReturnType == typeof(void)
                    && method.DeclaringType != typeof(object))
                    m_options.Add(new OptionDefinition(obj, method));
        }

        public void Pin(OptionDefinition option, int order = -1)
        {
            if (option == null || m_pinned.Contains(option))
                return;
            if (order >= 0 && order < m_pinned.Count)
                m_pinned.Insert(order, option);
            else
                m_pinned.Add(option);
        }

        public bool Invoke(string name)
        {
            var option = Find(name);
            if (option == null || !option.IsMethod)
            {
                Debug.LogWarning($"[SRDebugger] no option method '{name}'");
                return false;
            }
            Run(option.Invoke);
            return true;
        }

        public bool SetOption(string name, string value)
        {
            var option = Find(name);
            if (option == null || !option.IsProperty || option.IsReadOnly)
            {
                Debug.LogWarning($"[SRDebugger] no settable option '{name}'");
                return false;
            }
            try
            {
                // A bad value throws straight from Parse and reaches the filter below. An
                // exception from the property's own setter comes wrapped in
                // TargetInvocationException and is only logged by Run, so SetOption still returns
                // true.
                Run(() => option.SetValue(value));
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException)
            {
                Debug.LogWarning($"[SRDebugger] '{value}' is not a value of {option.Name} ({option.Property.PropertyType.Name})");
                return false;
            }
            return true;
        }

        // A pinned option first, then any option; the name as shown, or Category/Name.
        private OptionDefinition Find(string name) =>
            m_pinned.Concat(m_options).FirstOrDefault(o => string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase)
                || string.Equals($"{o.Category}/{o.Name}", name, StringComparison.OrdinalIgnoreCase));

        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }
    }
}

namespace SRDebugger.Services
{
    public interface IDebugService
    {
        void AddOptionContainer(object container);

        // The stand-in's own: what the pinned panel would show, and running an option by name.
        IReadOnlyList<OptionDefinition> PinnedOptions { get; }
        bool Invoke(string name);
        bool SetOption(string name, string value);
    }

    public interface IOptionsService
    {
        ICollection<OptionDefinition> Options { get; }
    }

    public interface IPinnedUIService
    {
        void Pin(OptionDefinition option, int order = -1);
    }
}

namespace SRDebugger.Internal
{
    public static class Service
    {
        public static IOptionsService Options => SRDebug.Service;
        public static IPinnedUIService PinnedUI => SRDebug.Service;
    }
}
