/*
 * Extends the input control with date properties that run client-side methods through CallMethod.
 * The getters for the selected, minimum and maximum dates ask the client to format the date with
 * the current culture's short date pattern, and the result is returned as a DateTime. The setters
 * pass the DateTime's default string form, in quotes, to the matching client setter.
 */
using System;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;

namespace Telerik.Web.UI.Translators.RadInput
{
    public class RadDateInputHtmlControl : RadInputHtmlControl
    {
        #region Properties

        public DateTime SelectedDate
        {
            get
            {
                // Example: under en-US the pattern is M/d/yyyy, so the call becomes
                // get_selectedDate().format("M/d/yyyy").
                string dateFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

                // An empty input returns DateTime.MinValue without any client call.
                if (this.IsEmpty)
                {
                    return DateTime.MinValue;
                }
                else
                {
                    return CallMethod<DateTime>(string.Format("get_selectedDate().format(\"{0}\")", dateFormat));
                }
            }

            set
            {
                // The value goes in through DateTime.ToString() in the current culture. The result
                // of the call is discarded.
                CallMethod<DateTime>(string.Format("set_selectedDate('{0}')", value));
            }
        }

        public string DateFormat
        {
            get
            {
                // Returns whatever the client getter reports, with no conversion.
                return CallMethod<string>("get_dateFormat()");
            }
        }

        public string DisplayDateFormat
        {
            get
            {
                return CallMethod<string>("get_displayDateFormat()");
            }
        }

        public DateTime MinDate
        {
            get
            {
                string dateFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

                // Same formatting path as SelectedDate, but with no empty check first.
                return CallMethod<DateTime>(string.Format("get_minDate().format(\"{0}\")", dateFormat));
            }

            set
            {
                CallMethod<DateTime>(string.Format("set_minDate('{0}')", value));
            }
        }

        public DateTime MaxDate
        {
            get
            {
                string dateFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

                return CallMethod<DateTime>(string.Format("get_maxDate().format(\"{0}\")", dateFormat));
            }

            set
            {
                CallMethod<DateTime>(string.Format("set_maxDate('{0}')", value));
            }
        }

        #endregion
    }
}
