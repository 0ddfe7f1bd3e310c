using System;


namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Indicates that a given property should be serialized when saving to XAML.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class XamlSerializableAttribute : Attribute
    {
        /// <summary>
        /// Gets the default value.
        /// </summary>
        public object DefaultValue { get; private set; }

        /// <summary>
        /// nitializes a new instance of the <see cref="T:XamlSerializableAttribute"/> class.
        /// </summary>
        public XamlSerializableAttribute()
            :this(null)
        {
        }

        /// <summary>
        /// nitializes a new instance of the <see cref="T:XamlSerializableAttribute"/> class with a DefaultValue.
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        public XamlSerializableAttribute(object defaultValue)
        {
            // The parameterless constructor passes null here, so a null DefaultValue means no
            // default was given.
            this.DefaultValue = defaultValue;
        }
    }
}
