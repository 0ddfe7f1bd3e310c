using System;
using System.ComponentModel;
using System.Globalization;

namespace Telerik.Windows.Documents.UI.TextDecorations.DecorationProviders
{
    /// <summary>
    /// Type converter that converts <see cref="IUnderlineUIDecorationProvider"/> instances.
    /// </summary>
    public class DecorationUIConverter : TypeConverter
    {
        /// <summary>
        /// Returns whether this converter can convert an object of the given type to the type of this converter, using the specified context.
        /// </summary>
        /// <param name="typeDescriptorContext">A <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="sourceType">A <see cref="T:System.Type"/> that represents the type you want to convert from.</param>
        /// <returns><c>true</c> if this converter can perform the conversion; otherwise, <c>false</c>.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext typeDescriptorContext, Type sourceType)
        {
            // Only string names can be converted into a provider.
            return sourceType == typeof(string);
        }

        /// <summary>
        /// Returns whether this converter can convert the object to the specified type, using the specified context.
        /// </summary>
        /// <param name="typeDescriptorContext">A <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="destinationType">A <see cref="T:System.Type"/> that represents the type you want to convert to.</param>
        /// <returns><c>true</c> if this converter can perform the conversion; otherwise, <c>false</c>.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext typeDescriptorContext, Type destinationType)
        {
            return destinationType == typeof(string);
        }

        /// <summary>
        /// Converts the given value to the type of this converter, using the specified context and culture information.
        /// </summary>
        /// <param name="typeDescriptorContext">A <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="cultureInfo">The <see cref="T:System.Globalization.CultureInfo"/> to use as the current culture.</param>
        /// <param name="source">The source to convert.</param>
        /// <returns>An <see cref="IUnderlineUIDecorationProvider"/> that represents the converted value.</returns>
        public override object ConvertFrom(ITypeDescriptorContext typeDescriptorContext, CultureInfo cultureInfo, object source)
        {
            // A null or non-string source throws. A string that is not a registered name does not
            // throw.
            if (source == null)
            {
                throw new ArgumentException("Source cannot be null");
            }

            string typeString = source as string;
            if (typeString == null)
            {
                throw new ArgumentException("Source must be string");
            }

            IUnderlineUIDecorationProvider toReturn = null;
            // An unknown name leaves toReturn null, so the method returns null.
            UnderlineTypes.RegisteredUnderlineTypes.TryGetValue(typeString, out toReturn);
            return toReturn;
        }

        /// <summary>
        /// Converts the given value object to the specified type, using the specified context and culture information.
        /// </summary>
        /// <param name="context">A <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="culture">A <see cref="T:System.Globalization.CultureInfo"/>. If null is passed, the current culture is assumed.</param>
        /// <param name="value">The <see cref="IUnderlineUIDecorationProvider"/> to convert.</param>
        /// <param name="destinationType">The <see cref="T:System.Type"/> to convert the document property to.</param>
        /// <returns>An <see cref="object"/> that represents the converted value.</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only provider instances are accepted; a null value also throws here.
            if (!(value is IUnderlineUIDecorationProvider))
            {
                throw new ArgumentException("Value must be IDecorationUIProvider");
            }

            string toReturn = null;

            // Matching is by instance against the registry. DottedLine and ImeLine have equal
            // patterns, but each still maps to its own name.
            foreach (string type in UnderlineTypes.RegisteredUnderlineTypes.Keys)
            {
                if (UnderlineTypes.RegisteredUnderlineTypes[type] == value)
                {
                    toReturn = type;
                    break;
                }
            }

            // A provider that is not in RegisteredUnderlineTypes converts to null.
            return toReturn;
        }
    }
}
