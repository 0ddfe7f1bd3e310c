#if !SILVERLIGHT
using System;
using System.ComponentModel;
using System.Globalization;
using Telerik.Windows.Documents.Layout;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// Represents a class that is used to convert the <see cref="PageLayoutSettings"/> class between different representations.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [System.Obsolete("This class is obsolete. Please use RadDocument.SectionDefaultPageSize property instead.")]
    [Browsable(false)]
    public class PageLayoutSettingsConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext typeDescriptorContext, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public override bool CanConvertTo(ITypeDescriptorContext typeDescriptorContext, Type destinationType)
        {
            return destinationType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext typeDescriptorContext, CultureInfo cultureInfo, object source)
        {
            string[] temp = ((string)source).Split(',');
            return new PageLayoutSettings()
            {
                Width = Convert.ToSingle(temp[0], cultureInfo),
                Height = Convert.ToSingle(temp[1], cultureInfo)
            };
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            PageLayoutSettings pageLayoutSettings = (PageLayoutSettings)value;
            string returnValue = string.Format(culture, "{0},{1}", pageLayoutSettings.Width, pageLayoutSettings.Height);
            return returnValue;
        }
    }
}
#endif
