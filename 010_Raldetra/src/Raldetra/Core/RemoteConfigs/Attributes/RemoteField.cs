/*
 * Base of the remote field marks: each turns the remote text into the field's value.
 */
using System;

namespace Raldetra.Core.RemoteConfigs.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public abstract class RemoteField : Attribute
    {
        public abstract bool TryParse(string stringValue, out object convertedValue);
    }
}
