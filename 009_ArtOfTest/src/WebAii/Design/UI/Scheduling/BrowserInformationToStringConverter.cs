using System;
using System.Linq;
using System.Text;
using System.Windows.Data;
using System.Globalization;

namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
    /// <summary>
    /// Converts the supplied BrowserInformation object into a string.
    /// </summary>
    public class BrowserInformationToStringConverter : IValueConverter
    {
        /// <summary>
        /// Converts the browser type and version to a string.
        /// </summary>
        /// <param name="value">A BrowserType value value to convert.</param>
        /// <param name="targetType">This parameter is not used.</param>
        /// <param name="parameter">This parameter is not used.</param>
        /// <param name="culture">This paramater is not used.</param>
        /// <returns>A string representation of the supplied BrowserInformation Type and Version.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return string.Empty;

            // Only an exact BrowserInformation array matches; lists or other collections give an
            // empty string.
            if (value.GetType() == typeof(Design.Execution.Scheduling.BrowserInformation[]))
            {
                var bis = value as Design.Execution.Scheduling.BrowserInformation[];

                // An empty array falls through and returns an empty string, the same as null.
                if (bis.Length > 0)
                {
                    var sb = new StringBuilder();

                    // Type and Version are joined with no separator, and entries are joined with "
                    // + ", giving e.g. "IE9 + Firefox20" when those are the values.
                    sb.Append(bis[0].Type + bis[0].Version);

                    for (int i = 1; i < bis.Length; i++)
                    {
                        sb.Append(" + ");
                        sb.Append(bis[i].Type + bis[i].Version);
                    }

                    return sb.ToString();
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
