/*
 * Parses a remotely tuned setting as a float with the invariant culture, so "0.5" reads the same
 * on every device locale, and reports whether the parse worked.
 */
using System;
using System.Globalization;
using Raldetra.Core.RemoteConfigs.Attributes;

namespace Raldetra.Content.Utils
{
    public class CustomRemoteFloatField : RemoteField
    {
        public override bool TryParse(string stringValue, out object convertedValue)
        {
            var (parsed, convertedFloat) = ConvertToFloat(stringValue);
            convertedValue = convertedFloat;
            return parsed;
        }

        public (bool, float) ConvertToFloat(string input)
        {
            if (Single.TryParse(input, NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
            {
                return (true, value);
            }
            else
            {
                // A failed parse still hands back 30, paired with false.
                return (false, 30f);
            }
        }
    }
}
