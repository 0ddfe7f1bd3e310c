/*
 * Lets design-time property lists expand an ActionPoint into the instance's own properties. It
 * renders an ActionPoint as "X, Y" text, for example "15, 40", leaving out the offset reference
 * and unit. Any other value or target type goes to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace ArtOfTest.Common.Design
{
    class ActionPointConverter : TypeConverter
    {
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] filter)
        {
            return TypeDescriptor.GetProperties(value, filter);
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is ActionPoint)
            {
                ActionPoint point = (ActionPoint)value;
                return ((point.X).ToString() + ", " + point.Y.ToString());
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }  
    }
}
