namespace Telerik.WebAii.Controls.Html
{
    #region Using directives

    using System;
    using System.Globalization;

    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Exceptions;
    using ArtOfTest.WebAii.ObjectModel;

    #endregion

    /// <summary>
    /// A Rad control wrapper that enable users to get references and perform actions on all Rad Picker controls:
    /// RadTimePicker, RadDatePicker and RadDateTimePicker.
    /// </summary>
    public class RadPicker : HtmlContainerControl
    {
        #region Private members
        private HtmlAnchor datePopUpButton;
        private HtmlAnchor timePopUpButton;
        private string pickerId;
        private RadPickerControlType pickerType;
        private HtmlFindExpression pickerLocator;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor. Initializes a RadPicker object but does not
        /// find it within the browser. This class represents the wrapper
        /// of the div element that surrounds the calender controls.
        /// </summary>
        public RadPicker()
        {
            // Initialize the parent locator expression.
            this.InitializePickerLocator();
            
        }

        /// <summary>
        /// Constructor. Initializes this RadPicker class object and assigns
        /// the element reference to it. This class represents the wrapper
        /// of the div element that surrounds the calender controls.
        /// </summary>
        public RadPicker(Element element) : base(element)
        {
            // Initialize the parent locator expression.
            this.InitializePickerLocator();
        }

        #endregion

        #region Public interface

        /// <summary>
        /// Gets the custom find locator expression for this control.
        /// </summary>
        public override ArtOfTest.Common.IFindExpression LocatorExpression
        {
            get
            {
                return this.pickerLocator;
            }
        }

        public override string ClientSideLocator
        {
            get
            {
                // Every CallMethod script on this control is evaluated against the client object
                // found by this id. An empty pickerId therefore breaks all client calls.
                return string.Format("$find('{0}')", this.pickerId);
            }
        }

        /// <summary>
        /// Gets a reference to the date popup button (anchor).
        /// </summary>
        public HtmlAnchor DatePopUpButton
        {
            get
            {
                return this.datePopUpButton;
            }
        }

        /// <summary>
        /// Gets a reference to the time popup button (anchor).
        /// </summary>
        public HtmlAnchor TimePopUpButton
        {
            get
            {
                return this.timePopUpButton;
            }
        }

        /// <summary>
        /// The date that is currently focused.
        /// </summary>
        public DateTime FocusedDate
        {
            get
            {
                // The client formats the date with the same pattern used here to parse it back
                // into a DateTime. Changing one side alone breaks the round trip.
                return this.CallMethod<DateTime>(string.Format("get_focusedDate().format('{0}')", this.DateTimePattern));
            } 
        }

        /// <summary>
        /// The currently selected date.
        /// </summary>
        public DateTime SelectedDate
        {
            get
            {
                // Skips the client call when nothing is selected and returns DateTime.MinValue
                // instead. Callers treat MinValue as "no date".
                if (!this.IsEmpty)
                {
                    // MinValue is also the fallback if the client call fails.
                    return this.CallMethod<DateTime>(string.Format("get_selectedDate().format('{0}')", this.DateTimePattern), DateTime.MinValue);
                }

                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// The minimum date from the range of selectable dates.
        /// </summary>
        public DateTime MinDate
        {
            get
            {
                return this.CallMethod<DateTime>(string.Format("get_minDate().format('{0}')", this.DateTimePattern), DateTime.MaxValue);
            }
        }

        /// <summary>
        /// The maximum date from the range of selectable dates.
        /// </summary>
        public DateTime MaxDate
        {
            get
            {
                return this.CallMethod<DateTime>(string.Format("get_maxDate().format('{0}')", this.DateTimePattern), DateTime.MaxValue);
            }
        }

        /// <summary>
        /// Gets the current culture.
        /// </summary>
        /// <value>The current culture.</value>
        public string Culture
        {
            get
            {
                // Each picker kind exposes its culture on a different client object: the time view
                // for time pickers, the control itself for month-year pickers, and the calendar
                // for the rest.
                string script;
                if (this.PickerType == RadPickerControlType.TimePicker)
                {
                    script = "get_timeView().get_culture()";
                }
                else if (this.PickerType == RadPickerControlType.MonthYearPicker)
                {
                    script = "get_culture()";
                }
                else
                {
                    script = "get_calendar().get_culture()";
                }

                // Returns null if the client call fails.
                return this.CallMethod<string>(script, null);
            }
        }

        /// <summary>
        /// Is calendar popup visible.
        /// </summary>
        /// <value><c>true</c> if this instance is calendar popup visible; otherwise, <c>false</c>.</value>
        public bool IsCalendarPopupVisible
        {
            // Returns false if the popup object or the call is not available.
            get { return this.CallMethod<bool>("get__popup().IsVisible()", false); }
        }

        /// <summary>
        /// Is time popup visible.
        /// </summary>
        /// <value><c>true</c> if this instance is time popup visible; otherwise, <c>false</c>.</value>
        public bool IsTimePopupVisible
        {
            get { return this.CallMethod<bool>("isTimePopupVisible()", false); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        /// <value><c>true</c> if this instance is empty; otherwise, <c>false</c>.</value>
        public bool IsEmpty
        {
            get { return this.CallMethod<bool>("isEmpty()"); }
        }

        /// <summary>
        /// Gets the popup time format.
        /// </summary>
        /// <value>The popup time format.</value>
        public string PopupTimeFormat
        {
            get 
            {
                return this.CallMethod<string>(string.Format("get_timeView().get_timeFormat()"), null);
            }
        }

        /// <summary>
        /// Gets the time format for the input.
        /// </summary>
        /// <value>The input time format.</value>
        public string InputTimeFormat
        {
            get
            {
                return this.CallMethod<string>(string.Format("get_dateInput().get_dateFormat()"), null);
            }
        }

        /// <summary>
        /// Gets the type of the picker control.
        /// </summary>
        /// <value>The type of the picker control.</value>
        public RadPickerControlType PickerType
        {
            get
            {
                return this.pickerType;
            }
    
            internal set
            {
                this.pickerType = value;
            }
        }

        /// <summary>
        /// Performs a call to the client-side to disable or enable the control.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return this.CallMethod<bool>("get_enabled()");
            }

            set
            {
                // Script booleans must be lower case. For example, True becomes "true".
                string code = string.Format("set_enabled({0})", value.ToString().ToLower(CultureInfo.CurrentCulture));
                this.CallMethod<string>(code);
            }
        }

        /// <summary>
        /// Gets the RadDateInput corresponding to this picker.
        /// </summary>
        /// <value>The date input.</value>
        public RadDateInput DateInput
        {
            get
            {
                // The date input is found by the id suffix "_dateInput_wrapper".
                return this.Find.ById<RadDateInput>(this.pickerId + "_dateInput_wrapper");
            }
        }

        /// <summary>
        /// Gets the direction of the pop-up window of the control. In invisible there is a popup 
        /// window opened above the text box but under the calendar icon.
        /// </summary>
        /// <value>The popup direction.</value>
        public PopupDirection PopupDirection
        {
            get
            {
                string value = this.CallMethod<string>("get_popupDirection()");

                // The client reports the direction as a two-digit code. For example, "21" maps to
                // BottomLeft.
                switch (value)
                {
                    case "11":
                        return PopupDirection.TopLeft;

                    case "12":
                        return PopupDirection.TopRight;
                    case "21":
                        return PopupDirection.BottomLeft;
                    case "22":
                        return PopupDirection.BottomRight;

                    // Any unrecognised code is reported as TopRight.
                    default:
                        return PopupDirection.TopRight;
                }
            }
        }

        /// <summary>
        /// Gets the value of the id attribute.
        /// </summary>
        public string PickerId
        {
            get { return this.pickerId; }
        }

        /// <summary>
        /// Override this property with your own date and time format to use when setting / getting a date.
        /// </summary>
        protected virtual string DateTimePattern
        {
            get
            {
                // This is the default format
                return CultureInfo.CurrentUICulture.DateTimeFormat.FullDateTimePattern;
            }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Assigns the specific element reference to this object.
        /// </summary>
        /// <param name="e">The element reference.</param>
        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            // Check for failure to populate element.
            try
            {
                // Check for failure to populate element.
                if (this.ValidateControl())
                {
                    // Find the Pop Up anchor for both DatePicker and TimePicker (TimeView).
                    this.datePopUpButton = this.Find.ByAttributes<HtmlAnchor>("class=rcCalPopup");
                    this.timePopUpButton = this.Find.ByAttributes<HtmlAnchor>("class=rcTimePopup");

                    // Find the "wrapper" div.
                    this.pickerId = this.Find.ByAttributes<HtmlDiv>("class=~RadPicker_").ID.Replace("_wrapper", string.Empty);

                    // Must run after pickerId is set, because the type query is built from it.
                    this.InitializePickerType();
                }
            }
            catch (Exception ex)
            {
                // Records the failure on the base control, then rethrows so the caller still sees
                // the original exception.
                base.AssignFailed(ex);
                throw;
            }
        }

        /// <summary>
        /// Open the calendar View.
        /// </summary>
        public void OpenCalendar()
        {
            // The button is null until AssignElement has found it, and it stays null on pickers
            // that render no calendar icon.
            if (this.datePopUpButton == null)
            {
                throw new InvalidOperationException("Calendar popup button is missing!");
            }

            this.datePopUpButton.Click();
        }

        /// <summary>
        /// Open the TimeView
        /// </summary>
        public void OpenTimeView()
        {
            // Throws when the picker has no time popup button, for example on a date-only picker.
            if (this.timePopUpButton == null)
            {
                throw new InvalidOperationException("TimeView popup button is missing!");
            }

            this.timePopUpButton.Click();
        }

        /// <summary>
        /// Sets the selected date.
        /// </summary>
        /// <param name="selectedDate">The selected date.</param>
        public void SetSelectedDate(DateTime selectedDate)
        {
            // Types the date as text, formatted with the input's own date format, instead of
            // clicking the calendar.
            DateInput.InputValue = selectedDate.ToString(DateInput.DateFormat);
        }

        #endregion

        #region Helper method

        /// <summary>
        /// Initializes the type of the picker.
        /// </summary>
        private void InitializePickerType()
        {
            // Asks the client-side object for its constructor's type name, so the picker type
            // comes from the page and not from the markup.
            string script = string.Format("($find(\"{0}\")).constructor.getName()", this.pickerId);

            string pickerTypeStr = this.OwnerBrowser.Actions.InvokeScript(script);

            switch (pickerTypeStr)
            {
                case "Telerik.Web.UI.RadDatePicker":
                    this.PickerType = RadPickerControlType.DatePicker;
                    break;

                case "Telerik.Web.UI.RadDateTimePicker":
                    // A RadDateTimePicker without a calendar popup button is treated as a
                    // time-only picker. So AssignElement must locate the buttons before this runs.
                    this.PickerType = this.datePopUpButton != null ? RadPickerControlType.DateTimePicker : RadPickerControlType.TimePicker;
                    break;

                case "Telerik.Web.UI.RadMonthYearPicker":
                    this.PickerType = RadPickerControlType.MonthYearPicker;
                    break;

                // Any other type name leaves PickerType at its default value.
                default:
                    // ignored
                    break;
            }
        }

        /// <summary>
        /// Method initializes the locator expression of the control.
        /// </summary>
        private void InitializePickerLocator()
        {
            // Matches any div whose class contains "RadPicker_". This covers time, date, date-time
            // and month-year pickers alike.
            this.pickerLocator = new HtmlFindExpression("class=~RadPicker_", "tagname=div");
        }
        #endregion
    }
}
