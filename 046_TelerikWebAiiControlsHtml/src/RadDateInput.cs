using System;
using System.Globalization;

namespace Telerik.WebAii.Controls.Html {
    /// <summary>
    /// Represents a date input.
    /// </summary>
    public class RadDateInput : RadInput {
        /// <summary>
        /// Gets or sets the selected date.
        /// </summary>
        /// <value>The selected date.</value>
        public DateTime SelectedDate {
            get {
                var format = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

                // An empty input is reported as DateTime.MinValue. Otherwise the client formats
                // the date with the test machine's short date pattern, and the result is then converted to
                // DateTime on the .NET side.
                return IsEmpty ? DateTime.MinValue : CallMethod<DateTime>(string.Format("get_selectedDate().format(\"{0}\")", format));
            }
            set {
                var valueToSet = value;
                // JavaScript Date months are zero-based, so 15 March 2024 becomes "2024,2,15". The
                // time of day is dropped, and the date is built in the browser's local time.
                var dateToString = valueToSet.Year + "," + (valueToSet.Month - 1) + "," + valueToSet.Day;
                var scriptToExecute = string.Format("set_selectedDate(new Date({0}))", dateToString);

                CallMethod<string>(scriptToExecute);
            }
        }

        /// <summary>
        /// Gets the date format.
        /// </summary>
        /// <value>The date format.</value>
        public string DateFormat {
            get {
                return CallMethod<string>("get_dateFormat()");
            }
        }

        /// <summary>
        /// Gets the display date format.
        /// </summary>
        /// <value>The display date format.</value>
        public string DisplayDateFormat {
            get {
                return CallMethod<string>("get_displayDateFormat()");
            }
        }


        /// <summary>
        /// Gets or sets the min date.
        /// </summary>
        /// <value>The min date.</value>
        public DateTime MinDate {
            get {
                // Like SelectedDate, this uses the test machine's short date pattern for client
                // formatting. The client format and the .NET parse must agree on that pattern, or
                // reading the value will fail or give the wrong date.
                var format = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                return CallMethod<DateTime>(string.Format("get_minDate().format(\"{0}\")", format));
            }
            set {
                var valueToSet = value;

                var dateToString = valueToSet.Year + "," + (valueToSet.Month - 1) + "," + valueToSet.Day;

                var scriptToExecute = string.Format("set_minDate(new Date({0}))", dateToString);

                CallMethod<string>(scriptToExecute);
            }
        }

        /// <summary>
        /// Gets or sets the max date.
        /// </summary>
        /// <value>The max date.</value>
        public DateTime MaxDate {
            get {
                var format = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                return CallMethod<DateTime>(string.Format("get_maxDate().format(\"{0}\")", format));
            }
            set {
                var valueToSet = value;

                var dateToString = valueToSet.Year + "," + (valueToSet.Month - 1) + "," + valueToSet.Day;

                var scriptToExecute = string.Format("set_maxDate(new Date({0}))", dateToString);

                CallMethod<string>(scriptToExecute);
            }
        }
    }
}
