/*
 * Turns property values into strings for serialization. Enums and a fixed list of exact types are
 * supported. Size is written as "width,height", DateTime is written through
 * UniversalDateTimeConverter.FormatDate, and other supported values use the given culture. Values
 * of any other type are returned unchanged.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Telerik.Windows.Documents.Utils.UIContainerSerialization
{
    internal class BuiltInTypeConverter : TypeConverter
    {
        private static readonly Type SIZE_TYPE = typeof(System.Windows.Size);
        private static readonly Type DATETIME_TYPE = typeof(DateTime);
        private static readonly Type[] SupportedTypes =
            {
                typeof(System.Int32),
                typeof(System.Double),
                typeof(System.Boolean),
                typeof(System.String),
                typeof(System.Uri),
                typeof(System.Windows.Size),
                typeof(DateTime)
            };

        public static bool IsSupportedType(Type type)
        {
            // Contains compares types exactly, so a type derived from a listed one is not
            // supported unless it is an enum.
            return type.IsEnum || SupportedTypes.Contains(type);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Only string is reported as a target. ConvertTo does not look at destinationType.
            return destinationType == typeof(string);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // A null value throws here, because GetType needs an instance.
            Type sourceType = value.GetType();
            if (SupportedTypes.Contains(sourceType))
            {
                if (sourceType == SIZE_TYPE)
                {
                    var size = (System.Windows.Size)value;
                    // Width and height are formatted in the invariant culture, so the separator
                    // inside each number does not clash with the comma between them.
                    return string.Format(CultureInfo.InvariantCulture, "{0},{1}", size.Width, size.Height);
                }
                else if (sourceType == DATETIME_TYPE)
                {
                    // The caller's culture is passed to FormatDate, unlike
                    // UniversalDateTimeConverter.ConvertTo, which always uses the invariant
                    // culture.
                    return UniversalDateTimeConverter.FormatDate((DateTime)value, culture);
                }
                return string.Format(culture, "{0}", value);
            }
            else if (sourceType.IsEnum)
            {
                string valueString = string.Format(culture, "{0}", value);
                valueString.Replace("|", ",");
                return valueString;
            }
            // An unsupported value is returned as the original object, not as a string.
            return value;
        }
    }
}
