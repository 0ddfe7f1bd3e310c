using System;
using System.Text;
using System.Windows;
using System.Windows.Data;

namespace Telerik.Windows.Controls.ScheduleView
{
    public class AppointmentsSubjectToLocalizatedStringConverter : IValueConverter
    {
        #region Public properties

        /// <summary>
        /// Gets or sets Default Text Key.
        /// </summary>
        public string DefaultTextKey
        {
            get;
            set;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Modifies the passed object and returns the modified value.
        /// </summary>
        /// <param name="value">The source value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>
        /// Converted value object
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Without a localization key there is nothing to append, so the converter returns an
            // empty label.
            if (parameter == null)
            {
                return string.Empty;
            }

            // TrimEnd with an empty array trims trailing white space.
            var newValue = value == null ? string.Empty : value.ToString().TrimEnd(new char[] { });
            var localizationKey = parameter.ToString();
            var localizedText = LocalizationManager.GetString(localizationKey);
            // An empty or whitespace-only subject uses the DefaultTextKey text in its place, for
            // example "(No subject) " plus the localized suffix.
            if (!string.IsNullOrEmpty(newValue))
            {
                return newValue + " " + localizedText;
            }

            return LocalizationManager.GetString(DefaultTextKey) + " " + localizedText;
        }

        /// <summary>
        /// Modifies the object and returns its initial value.
        /// </summary>
        /// <param name="value">The modified value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>
        /// The initial object value.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
