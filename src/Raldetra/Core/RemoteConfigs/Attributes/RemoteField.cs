/*
 * Base of the remote field marks: the remote key (the field's name when not given) and the parse
 * of the remote text into the field's value.
 */
using System;

namespace Raldetra.Core.RemoteConfigs.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public abstract class RemoteField : Attribute
    {
        protected RemoteField(string key = null, bool reportIssue = true)
        {
            this.key = key;
            this.reportIssue = reportIssue;
        }

        public string key { get; set; }

        public bool reportIssue { get; set; }

        public Type FieldType { get; set; }

        public abstract bool TryParse(string stringValue, out object convertedValue);
    }
}
