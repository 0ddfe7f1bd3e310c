/*
 * Groups the calendar-family translators and maps serialized control type names to the runtime
 * HTML control types. The icon comes from the project resources, TypeMappings builds its
 * dictionary once and then returns the same instance, and LoadLocators registers the calendar,
 * fast navigation popup, picker and time view translators in that order.
 */
namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    using System.Collections.Generic;
    using System.Drawing;
    using ArtOfTest.Common.Design.Extensibility;
    using Telerik.WebAii.Design.Translators.Html.Common;
    using Telerik.WebAii.Design.Translators.Html.Properties;
    using Telerik.WebAii.Design.Translators.Html.Calendar;

    public class CalendarTranslatorsGroup : RadTranslatorGroup
           
    {
        /// <summary>
        /// Lazily filled by TypeMappings; null until the first read.
        /// </summary>
        private Dictionary<string, string> mappings;

        public override Image IdentifyIcon
        {
            get { return Resources.Calendar; }
        }

        public override Dictionary<string, string> TypeMappings
        {
            get
            {
                
            if (this.mappings == null)
            {
                // Keys are the serialized translator control names and values are the runtime
                // control type names; Add throws on a duplicate key, so each name must appear
                // once.
                this.mappings = new Dictionary<string, string>();

                this.mappings.Add("Telerik.Web.UI.Translators.RadCalendar.RadCalendarHtmlControl", "Telerik.WebAii.Controls.Html.RadCalendar");
                this.mappings.Add("Telerik.Web.UI.Translators.RadCalendar.RadPickerHtmlControl", "Telerik.WebAii.Controls.Html.RadPicker");
                this.mappings.Add("Telerik.Web.UI.Translators.RadCalendar.RadDatePickerHtmlControl", "Telerik.WebAii.Controls.Html.RadDatePicker");
                this.mappings.Add("Telerik.Web.UI.Translators.RadCalendar.RadTimePickerHtmlControl", "Telerik.WebAii.Controls.Html.RadTimePicker");
                this.mappings.Add("Telerik.Web.UI.Translators.RadCalendar.RadDateTimePickerHtmlControl", "Telerik.WebAii.Controls.Html.RadDateTimePicker");
                this.mappings.Add("Telerik.Web.UI.Translators.RadCalendar.FastNavigationPopupHtmlControl", "Telerik.WebAii.Controls.Html.CalendarFastNavigationPopup");
            }
            return this.mappings;
            }
        }

        /// <summary>
        /// Adds new translator instances on each call, so calling it twice registers duplicates.
        /// </summary>
        public override void LoadLocators()
        {
            this.Translators.Add(new CalendarTranslator());
            this.Translators.Add(new NavigationPopupTranslator());
            this.Translators.Add(new PickerTranslator());
            this.Translators.Add(new TimeViewTranslator());
        }
    }
}
