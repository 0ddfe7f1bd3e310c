/*
 * Wraps a RadPicker on the page for tests. Both constructors set a locator for a div whose class
 * contains "RadPicker_". AssignElement then finds the date and time popup buttons, takes the
 * client id from the wrapper div's id, and asks the browser for the client type to set PickerType.
 * Every state property runs client script against $find of that id through CallMethod, so these
 * properties depend on AssignElement having set pickerId. Dates are passed back as text formatted
 * with DateTimePattern.
 */
using System;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Translation;
using System.Globalization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common.Design.ProjectModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

namespace Telerik.Web.UI.Translators.RadCalendar
{
    public class RadPickerHtmlControl : HtmlContainerControl
    {
        public RadPickerHtmlControl()
            : base()
        {
            this.InitializePickerLocator();
        }

        public RadPickerHtmlControl(Element element)
            : base(element)
        {
            this.InitializePickerLocator();
        }

        public override FindParam Locator
        {
            get { return this.pickerLocator; }
        }

        public override string ClientSideLocator
        {
            get
            {
                // With pickerId "RadDatePicker1" this gives "$find('RadDatePicker1')"; before
                // AssignElement runs, the id is null and the quotes are empty.
                return String.Format("$find('{0}')", this.pickerId);
            }
        }

        /// <summary>
        /// Gets the picker focused model date.
        /// </summary>
        public DateTime FocusedDate
        {
            get
            {
                // The client formats the date with the current UI culture's full pattern, which
                // for "en-US" is "dddd, MMMM dd, yyyy h:mm:ss tt", and the text comes back as a
                // DateTime.
                return this.CallMethod<DateTime>(String.Format("get_focusedDate().format('{0}')", this.DateTimePattern));
            }
        }

        /// <summary>
        /// Gets the selected date.
        /// </summary>
        public DateTime SelectedDate
        {
            get
            {
                // Unlike FocusedDate, this passes DateTime.MinValue to CallMethod as a default
                // argument.
                return this.CallMethod<DateTime>(String.Format("get_selectedDate().format('{0}')", this.DateTimePattern), DateTime.MinValue);
            }
        }

        /// <summary>
        /// Gets the culture of the calendar or the calendar owned by the internal timeview.
        /// </summary>
        public string Culture
        {
            get
            {
                // A time picker's culture is read through timeView; every other picker type is
                // read through calendar.
                var attrName = this.pickerType == RadPickerControlType.TimePicker ? "timeView" : "calendar";
                return this.CallMethod<string>(String.Format("get_{0}().get_culture()", attrName), null);
            }
        }

        public bool IsCalendarPopupVisible
        {
            get
            {
                return this.CallMethod<bool>("get__popup().IsVisible()", false);
            }
        }

        public bool IsTimePopupVisible
        {
            get
            {
                return this.CallMethod<bool>("isTimePopupVisible()", false);
            }
        }

        public bool IsEmpty
        {
            get
            {
                return this.CallMethod<bool>("isEmpty()");
            }
        }

        public RadPickerControlType PickerType
        {
            get { return this.pickerType; }
            internal set { this.pickerType = value; }
        }

        protected virtual string DateTimePattern
        {
            get
            {
                return CultureInfo.CurrentUICulture.DateTimeFormat.FullDateTimePattern;
            }
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            try
            {
                // The lookups run only when ValidateControl accepts the element.
                if (this.ValidateControl())
                {
                    // The date button is found before InitializePickerType because its presence
                    // decides between DateTimePicker and TimePicker.
                    this.datePopUpButton = this.Find.ByAttributes<HtmlAnchor>("class=rcCalPopup");
                    this.timePopUpButton = this.Find.ByAttributes<HtmlAnchor>("class=rcTimePopup");
                    // A wrapper id of "ctl00_Picker1_wrapper" yields pickerId "ctl00_Picker1";
                    // every "_wrapper" occurrence is removed, not only a trailing one.
                    this.pickerId = this.Find.ByAttributes<HtmlDiv>("class=~RadPicker_").ID.Replace("_wrapper", string.Empty);
                    this.InitializePickerType();
                }
            }
            catch (Exception e2)
            {
                // AssignFailed is told of any failure, and the exception is then rethrown with its
                // stack intact.
                this.AssignFailed(e2);
                throw;
            }
        }

        /// <summary>
        /// Opens the calendar popup
        /// </summary>
        public void OpenCalendar()
        {
            // Needs a calendar button found during AssignElement; otherwise it throws
            // InvalidOperationException.
            if (this.datePopUpButton == null) throw new InvalidOperationException("Calendar popup button is missing!");
            this.datePopUpButton.Click();
        }

        /// <summary>
        /// Opens the time popup
        /// </summary>
        public void OpenTimeView()
        {
            if (this.timePopUpButton == null) throw new InvalidOperationException("TimeView popup button is missing!");
            this.timePopUpButton.Click();
        }

        private void InitializePickerType()
        {
            // Builds an ASP.NET AJAX expression that returns the client object's type name, such
            // as "Telerik.Web.UI.RadDatePicker".
            var clientTypeExpression = String.Format("Object.getType($find(\"{0}\")).getName()", this.pickerId);
            string actionResult = this.OwnerBrowser.Actions.InvokeScript(clientTypeExpression);

            switch (actionResult)
            {
                case "Telerik.Web.UI.RadDatePicker":
                    this.PickerType = RadPickerControlType.DatePicker;
                    break;
                case "Telerik.Web.UI.RadDateTimePicker":
                    // A RadDateTimePicker without a calendar popup button is classed as
                    // TimePicker. Any other type name leaves PickerType unchanged.
                    this.PickerType = this.datePopUpButton != null ? RadPickerControlType.DateTimePicker : RadPickerControlType.TimePicker;
                    break;
            }
        }

        private void InitializePickerLocator()
        {
            // The "~" makes this a partial class match, so any class list containing "RadPicker_"
            // qualifies.
            this.pickerLocator = new FindParam("class=~RadPicker_");
            this.pickerLocator.TagName = "div";
        }

        #region Fields

        private FindParam pickerLocator;

        private string pickerId;
        private RadPickerControlType pickerType;

        private HtmlAnchor datePopUpButton;
        private HtmlAnchor timePopUpButton;

        #endregion
    }
}
