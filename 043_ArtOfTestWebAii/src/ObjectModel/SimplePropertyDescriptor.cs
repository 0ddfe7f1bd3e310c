using System;
using System.Globalization;

namespace ArtOfTest.WebAii.ObjectModel
{
    /// <summary>
    /// Converts property values read from the page (text) to the type a caller asks for
    /// (Element.GetValue).
    /// </summary>
    internal static class SimplePropertyDescriptor
    {
        /// <summary>
        /// Converts the text with the invariant culture; booleans accept "true"/"false" in any
        /// case. Throws FormatException or OverflowException when the text does not fit.
        /// </summary>
        public static object ConvertValueType(string value, Type targetType)
        {
            if (targetType == typeof(string))
            {
                return value;
            }
            if (targetType == typeof(bool))
            {
                return bool.Parse(value.Trim());
            }
            if (targetType.IsEnum)
            {
                return Enum.Parse(targetType, value, true);
            }
            return Convert.ChangeType(value, targetType, CultureInfo.InvariantCulture);
        }
    }
}
