/*
 * Marks a config field as remote and parses the remote text for the field's type.
 */
using System;
using System.Globalization;
using Raldetra.Core.RemoteConfigs.Attributes;

namespace Raldetra.Core.RemoteConfigs
{
    public class RemoteFloatField : RemoteField
    {
        public override bool TryParse(string stringValue, out object convertedValue)
        {
            var parsed = float.TryParse(stringValue, NumberStyles.Float, CultureInfo.InvariantCulture, out var value);
            convertedValue = value;
            return parsed;
        }
    }

    public class RemoteBoolField : RemoteField
    {
        public override bool TryParse(string stringValue, out object convertedValue)
        {
            var parsed = bool.TryParse(stringValue, out var value);
            convertedValue = value;
            return parsed;
        }
    }
}
