/*
 * Lets property lists expand a DragDropWindowData into its own properties and show it as one line
 * of text. Conversion to string formats the window position and size, and any other value or
 * target type falls back to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace ArtOfTest.Common.Design
{
    class DragDropWindowDataConverter : TypeConverter
    {
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(value, attributes);
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is DragDropWindowData)
            {
                DragDropWindowData data = (DragDropWindowData)value;
                // Doubled braces are literal braces in string.Format, so a window at 10, 20 sized
                // 300 by 200 reads {X=10, Y=20, Width=300, Height=200}.
                return string.Format("{{X={0}, Y={1}, Width={2}, Height={3}}}",
                    data.WindowX, data.WindowY, data.WindowWidth, data.WindowHeight);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }          
    }
}
