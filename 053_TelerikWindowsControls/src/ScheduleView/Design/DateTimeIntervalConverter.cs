/*
 * Lets a DateTimeInterval be written as text and serialized as code. Incoming strings are trimmed
 * and handed to DateTimeInterval.Parse. Requests for an InstanceDescriptor describe a call to that
 * same Parse method with the interval's ToString text. Round-tripping therefore relies on ToString
 * producing text that Parse accepts.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace Telerik.Windows.Controls.ScheduleView.Design
{
    public class DateTimeIntervalConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text != null)
            {
                text = text.Trim();
                // Leading and trailing whitespace is removed first; any exception from Parse
                // reaches the caller.
                return DateTimeInterval.Parse(text);
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(InstanceDescriptor) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == null)
            {
                throw new ArgumentNullException("destinationType");
            }

            if (destinationType == typeof(InstanceDescriptor))
            {
                DateTimeInterval interval = value as DateTimeInterval;
                if (interval != null)
                {
                    // Looks up the public Parse(string) overload by reflection, so the descriptor
                    // names that exact method.
                    MethodInfo info = typeof(DateTimeInterval).GetMethod("Parse", new Type[]
                    {
                    typeof(string),
                    });
                    if (info != null)
                    {
                        return new InstanceDescriptor(info, new object[]
                        {
                        value.ToString()
                        });
                    }
                }
            }
            // Reached for non-interval values, for other destination types, or when Parse cannot
            // be found; the base converter handles these cases, including string output.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
