/*
 * Wraps the TypeConverter of an underlying type so that it can serve a Nullable<T> version of that
 * type. The constructor unwraps Nullable<T> to T and fetches T's converter. Each override handles
 * the nullable-specific case itself and passes everything else to that wrapped converter. The
 * strings "null" and "Null" are read as a null value.
 */
namespace ArtOfTest.Common.Design.Extensibility
{
    #region using
    using System;
    using System.ComponentModel;
    using System.Globalization;
    #endregion

    /// <summary>
    /// This class helps facilitate the creation of TypeConverters for nullable instance of a type.
    /// </summary>
    /// <remarks>
    /// You can use TypeDescriptor.AddAttributes(typeof(SomeClass), new TypeConverterAttribute(typeof(NullableConverter))).GetConverter(typeof(SomeClass));
    /// to create the actual instance.
    /// </remarks>
    internal class NullableConverter : TypeConverter
    {
        /// <summary>
        /// Converter for the unwrapped type, e.g. Int32Converter when built from typeof(int?);
        /// every call not handled here is delegated to it.
        /// </summary>
        private TypeConverter _wrappedConverter;
        /// <summary>
        /// The underlying type: T for a Nullable&lt;T&gt; argument, otherwise the argument type
        /// itself.
        /// </summary>
        private Type _wrappedType;

        public NullableConverter(Type type):base()
        {
            // The generic Nullable type's name is "Nullable`1", so typeof(int?) matches here and
            // its single generic argument (int) is taken.
            if (type.Name.Equals("Nullable`1"))
            {
                _wrappedType = type.GetGenericArguments()[0];
            }
            else
            {
                _wrappedType = type;
            }

            // Called once, at construction, so the wrapped converter is fixed for this instance's
            // lifetime.
            _wrappedConverter = TypeDescriptor.GetConverter(_wrappedType);
        }

        /// <summary>
        /// On a boxed Nullable&lt;T&gt;, GetType returns T, so this gives the same wrapped type as
        /// passing typeof(T); a null obj throws before the other constructor runs.
        /// </summary>
        public NullableConverter(Object obj)
            : this(obj.GetType())
        {}

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // For strings, the answer comes from the wrapped converter's context-free overload.
            if (sourceType == typeof(string))
            {
                return _wrappedConverter.CanConvertFrom(sourceType);
            }
            else if (sourceType == _wrappedType)
            {
                // A value that is already of the underlying type is always accepted.
                return true;
            }

            return _wrappedConverter.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Only these two exact spellings map to null; "NULL" or " null" go on to the wrapped
            // converter.
            if (value is string && ("null".Equals(value) || "Null".Equals(value)))
            {
                return null;
            }

            return _wrappedConverter.ConvertFrom(context, culture, value);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Get the Nullable Type
            Type wrappedType = typeof(Nullable<>);
            // Nullable<T> requires T to be a non-nullable value type, so MakeGenericType throws
            // for a reference-type _wrappedType.
            wrappedType = wrappedType.MakeGenericType(_wrappedType);

            // Converting to T? itself is always reported as possible.
            if (destinationType == wrappedType)
            {
                return true;
            }

            return _wrappedConverter.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Get the Nullable Type
            Type wrappedType = typeof(Nullable<>);
            wrappedType = wrappedType.MakeGenericType(_wrappedType);

            // The null strings are special only when the target is T?; for any other destination
            // they pass through unchanged.
            if (destinationType == wrappedType)
            {
                if (value is string && ("null".Equals(value) || "Null".Equals(value)))
                {
                    return null;
                }
            }

            return _wrappedConverter.ConvertTo(context, culture, value, destinationType);
        }
    }

}
