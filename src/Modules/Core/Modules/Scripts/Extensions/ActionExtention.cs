/*
 * Extension methods on Action and Action<T> that take the delegate as receiver, the generic form
 * also taking its argument.
 */
using System;

namespace Modules.Core.Modules.Scripts.Extensions
{
    public static class ActionExtention
    {
        public static void SafeInvoke(this Action action)
        {
        }

        public static void SafeInvoke<T>(this Action<T> action, T arg)
        {
        }
    }
}
