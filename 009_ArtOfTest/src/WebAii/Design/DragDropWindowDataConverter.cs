using System;
using System.ComponentModel;
using ArtOfTest.WebAii.Win32.Dialogs.DragDrop;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// Shows DragDropWindowData as an expandable entry in a property grid, with the drop point as
    /// "X, Y" text.
    /// </summary>
    internal class DragDropWindowDataConverter : TypeConverter
    {
        /// <summary>
        /// Retrieves the properties for the DragDropWindowDataConverter.
        /// </summary>
        /// <param name="context">Context of the instance.</param>
        /// <param name="value">The object to retrieve the property on.</param>
        /// <param name="attributes">Filter attributes.</param>
        /// <returns>PropertyDescriptorCollection</returns>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // The value's own properties are listed, filtered by the given attributes.
            return TypeDescriptor.GetProperties(value, attributes);
        }

        /// <summary>
        /// Gets a value indicating whether this object supports properties.
        /// Should return true if GetProperties should be called to find the 
        /// properties of this object.
        /// </summary>
        /// <param name="context">Context of the instance.</param>
        /// <returns>true if the GetProperties method should be called to find
        /// the properties of this object.</returns>
        public override
        bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Converts the specified value object to the specified destination
        /// type. The conversion is done by using the ExpandableObjectConverter.
        /// If the destination type was a string, then the DragDropWindowDataConverter.ToString() 
        /// is returned.
        /// </summary>
        /// <param name="context">ITypeDescriptorContext</param>
        /// <param name="culture">Culture Info</param>
        /// <param name="value">Value object to convert.</param>
        /// <param name="destinationType">The destination type that the DragDropWindowData will be changed into.</param>
        /// <returns>The object converted to the specified destination.</returns>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(String) && value is DragDropWindowData)
            {
                DragDropWindowData dd = (DragDropWindowData)value;

                // The cast to Int32 drops any fractional part, so 12.7 and -3.2 show as "12, -3".
                // The culture is not used.
                return ((System.Int32)dd.WindowDropPointX).ToString() + ", " + ((System.Int32)dd.WindowDropPointY).ToString();
            }
            else
            {
                // Other destination types and other values are left to the default TypeConverter
                // conversion.
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }
    }
}
