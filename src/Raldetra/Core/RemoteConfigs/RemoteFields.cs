/*
 * The remote field marks for each kind of config value: float, int and bool parse the plain text
 * (invariant culture), an int list takes "1,2,3" or "[1,2,3]", and JSON fills the field's type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Raldetra.Core.RemoteConfigs.Attributes;
using UnityEngine;

namespace Raldetra.Core.RemoteConfigs
{
    public class RemoteFloatField : RemoteField
    {
        public RemoteFloatField(string key = null, bool reportIssue = true) : base(key, reportIssue)
        {
        }

        public override bool TryParse(string stringValue, out object convertedValue)
        {
            var parsed = float.TryParse(stringValue, NumberStyles.Float, CultureInfo.InvariantCulture, out var value);
            convertedValue = value;
            return parsed;
        }
    }

    public class RemoteIntField : RemoteField
    {
        public RemoteIntField(string key = null, bool reportIssue = true) : base(key, reportIssue)
        {
        }

        public override bool TryParse(string stringValue, out object convertedValue)
        {
            var parsed = int.TryParse(stringValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value);
            convertedValue = value;
            return parsed;
        }
    }

    public class RemoteBoolField : RemoteField
    {
        public RemoteBoolField(string key = null, bool reportIssue = true) : base(key, reportIssue)
        {
        }

        public override bool TryParse(string stringValue, out object convertedValue)
        {
            var parsed = bool.TryParse(stringValue, out var value);
            convertedValue = value;
            return parsed;
        }
    }

    public class RemoteIntListField : RemoteField
    {
        public RemoteIntListField(string key = null, bool reportIssue = true) : base(key, reportIssue)
        {
        }

        public override bool TryParse(string stringValue, out object convertedValue)
        {
            var items = stringValue.Trim('[', ']', ' ').Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            var values = new List<int>();
            foreach (var item in items)
            {
                if (!int.TryParse(item.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value))
                {
                    convertedValue = null;
                    return false;
                }
                values.Add(value);
            }
            convertedValue = FieldType != null && FieldType.IsArray ? (object)values.ToArray() : values;
            return true;
        }
    }

    public class RemoteJSONField : RemoteField
    {
        public RemoteJSONField(string key = null, bool reportIssue = true) : base(key, reportIssue)
        {
        }

        public override bool TryParse(string stringValue, out object convertedValue)
        {
            try
            {
                convertedValue = JsonUtility.FromJson(stringValue, FieldType);
                return convertedValue != null;
            }
            catch (Exception)
            {
                convertedValue = null;
                return false;
            }
        }
    }
}
