/*
 * Turns a BrowserType value into a display name for one-way WPF bindings. Convert unboxes the
 * bound value directly, so a null value throws instead of reaching the default branch. Enum values
 * without a case yield null. Both ConvertBack overloads throw, so two-way binding cannot be used.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Telerik.TestStudio.Shared.Communication.Enums;

namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
    public class BrowserInformationToNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            BrowserType type = (BrowserType) value;
            switch (type)
            {
                case BrowserType.Chrome:
                    return "Chrome";
                case BrowserType.EdgeChromium:
                    return "EdgeChromium";
                case BrowserType.Firefox:
                    return "Firefox";
                case BrowserType.IE:
                    return "Internet Explorer";
                case BrowserType.Safari:
                    return "Safari";
                case BrowserType.Edge:
                    return "Microsoft Edge";
                default:
                    return null;
            }
        }

        /// <summary>
        /// This overload has the IMultiValueConverter shape, but the class declares only
        /// IValueConverter.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
