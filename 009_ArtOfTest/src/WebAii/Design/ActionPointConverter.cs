using System;
using System.ComponentModel;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// Shows an ActionPoint as an expandable entry in a property grid, with "X, Y" as its text.
    /// </summary>
    internal class ActionPointConverter : TypeConverter
    {
        /// <summary>
        /// Retrives the properties for the ExpandableObject.
        /// </summary>
        /// <param name="context">Context of the instance.</param>
        /// <param name="value">Object to retrieve the property from.</param>
        /// <param name="filter">Attribute filter.</param>
        /// <returns>PropertyDescriptorCollection</returns>
        public override PropertyDescriptorCollection GetProperties(
            ITypeDescriptorContext context,
            object value,
            Attribute[] filter)
        {
            // Lists the value's own properties through the filter. Target and ExtensionData are
            // marked Browsable(false), so a browsable filter hides them.
            return TypeDescriptor.GetProperties(value, filter);
        }

        /// <summary>
        /// Gets a value indicating whether retrieving properties for the ActionPointConverter is supported.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>retrns true if supports, false if otherwise.</returns>
        public override bool GetPropertiesSupported(
            ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Converts the specified value object to the specified destination
        /// type. The conversion is done by using the ExpandableObjectConverter.
        /// If the destination type was a string, then the ExpandableObject.ToString() 
        /// is returned.
        /// </summary>
        /// <param name="context">ITypeDescriptorContext</param>
        /// <param name="culture">Culture Info</param>
        /// <param name="value">Value object to convert.</param>
        /// <param name="destinationType">The destination type that the 
        /// ExpandableObject will be changed into.</param>
        /// <returns>The object converted to the specified destination.</returns>
        public override object ConvertTo(
            ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture,
            object value, Type destinationType)
        {
            if (destinationType == typeof(String) && value is ActionPoint)
            {
                ActionPoint ap = (ActionPoint)value;

                // For example, X=12 and Y=-3 give "12, -3". OffsetReference and ClickUnitType are
                // not shown, and the culture is not used.
                return ap.X.ToString() + ", " + ap.Y.ToString();
            }
            else
            {
                // Other types and values fall back to the default TypeConverter conversion.
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }
    }
}
