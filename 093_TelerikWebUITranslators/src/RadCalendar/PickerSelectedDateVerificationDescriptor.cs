/*
 * Checks the value shown by a date, time or date-time picker against a stored DateTime. The check
 * passes when the values match under "is" or differ under "is not". The constructor records the
 * picker's kind and culture from the live control. That kind later decides both the Description
 * text and which control wrapper Verify reads through. A failed check throws VerificationException
 * with expected and actual strings, and ToCode emits a SelectedDate assertion through the base
 * helper. The parameterless constructor leaves every field at its default, so the properties must
 * arrive through deserialization or the setters before Verify runs.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using System.Runtime.Serialization;
using Telerik.Web.UI.Translators.Common;
using System.Globalization;


namespace Telerik.Web.UI.Translators.RadCalendar
{
    /// <summary>
    /// The PickerSelectedDateVerificationDescriptor is used to specify whether the desired RadCalendar is the same as input string.<br/>
    /// The RadCalendarSelectedDatesVerificationDescriptor may be serialized to be used in code generation.<br/> 
    /// </summary>
    /// <example>
    /// //Add a verification descriptor that will check whether a calendar contains a selected date '1/1/2001'.
    /// Manager.Current.TargetedBrowsers[0].ActiveTab.Find.ByCustom&lt;RadCalendar&gt;("FirstCalendar").ValidateVerification();
    /// </example>
    [Serializable]
    [DataContract(Name = "PickerSelectedDateVerificationDescriptor")]
    public class PickerSelectedDateVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Fields

        private DateTime selectedDate;
        /// <summary>
        /// Holds a culture name; Description passes it to CultureInfo.GetCultureInfo for time
        /// pickers, so it must be a name that call accepts.
        /// </summary>
        private string currentCulture;
        private RadPickerControlType pickerType;

        #endregion

        #region Constructors

        /// <summary>
        /// Reads the element as RadPickerHtmlControl once to capture its kind and culture, so later
        /// calls depend on these stored values rather than on the live control.
        /// </summary>
        public PickerSelectedDateVerificationDescriptor(Element radPicker, DateTime selectedDate)
			: base("RadPicker", radPicker)
        {
            RadPickerHtmlControl currentPicker = radPicker.As<RadPickerHtmlControl>();
            this.pickerType = currentPicker.PickerType;
            this.selectedDate = selectedDate;
            
            // Falls back to the calling thread's culture name when the picker reports none, so the
            // time-picker Description still has a name to resolve.
            currentCulture = currentPicker.Culture != null ? currentPicker.Culture : CultureInfo.CurrentCulture.ToString();

			// Maps ControlName to RadPickerHtmlControl so the target element is handled as a
			// picker.
			base.TargetsCustomControlTypes.Add(ControlName, typeof(RadPickerHtmlControl));
        }

        /// <summary>
        /// Do not Remove this Default constructor.
        /// Serialization Automation calls this constructor
        /// </summary>
        public PickerSelectedDateVerificationDescriptor()
            : base()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Changing PickerType through the setter switches which branch both Description and Verify
        /// take.
        /// </summary>
        [Category("Behavior")]
        [ReadOnly(true)]
        [Description("The type of the picker control.")]
        [DataMember]
        public RadPickerControlType PickerType
        {
            get { return this.pickerType; }
            set
            {
                this.pickerType = value;
                OnPropertyChanged("PickerType");
            }
        }

        [DataMember]
        [ReadOnly(true)]
        [Category("Behavior")]
        [Description("The current culture which the control is using.")]
        public string CurrentCulture
        {
            get { return currentCulture; }
            set
            {
                currentCulture = value;
                OnPropertyChanged("CurrentCulture");
            }
        }

        /// <summary>
        /// Each picker kind compares this value differently in Verify: whole value, whole value, or
        /// short time text only.
        /// </summary>
        [Description("The Picker selected date.")]
        [DataMember(Name = "SelectedDate")]
        [Category("Behavior")]
        [DataDriven]
        public DateTime SelectedDate
        {
            get { return this.selectedDate; }
            set
            {
                this.selectedDate = value;
                OnPropertyChanged("SelectedDate");
            }
        }

        #endregion

        #region Core Members Overrides

        /// <summary>
        /// Only the time branch formats with CurrentCulture; the date branches use the thread's
        /// culture. Example: a TimePicker holding 14:30 with "en-US" and Is gives "TimePicker
        /// selected time is '2:30 PM'". A PickerType outside the three cases keeps item "date/time"
        /// and an empty value.
        /// </summary>
        protected override string Description
        {
            get
            {
                string item = "date/time";
                string value = string.Empty;
                switch (PickerType)
                {
                    case RadPickerControlType.TimePicker:
                        item = "time";
                        value = SelectedDate.ToString("h:mm tt", CultureInfo.GetCultureInfo(this.CurrentCulture));
                        break;
                    case RadPickerControlType.DatePicker:
                        item = "date";
                        value = SelectedDate.ToShortDateString();
                        break;
                    case RadPickerControlType.DateTimePicker:
                        item = "date/time";
                        value = SelectedDate.ToShortDateString() + " " + SelectedDate.ToShortTimeString();
                        break;
                }
                // PickerType's enum name starts the text, before the formatted placeholders.
                return string.Format(PickerType + " selected {0} {1} '{2}'", item, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", value);
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new PickerSelectedDateQuickTask() };
        }
        /// <summary>
        /// Reads the picker through the wrapper type that matches PickerType; any other PickerType
        /// value falls to default and passes without a check.
        /// </summary>
        public override void Verify(Browser targetBrowser)
        {
            RadPickerHtmlControl currentPicker = ControlElement.As<RadPickerHtmlControl>();

            switch (PickerType)
            {
                case RadPickerControlType.DatePicker:
                    RadDatePickerHtmlControl radDatePicker = ControlElement.As<RadDatePickerHtmlControl>();
                    DateTime selectedDate = radDatePicker.SelectedDate;

                    // Compares complete DateTime values, so the time part counts here even though
                    // the failure message shows only short dates.
                    bool eq =  this.SelectedDate == selectedDate;
                    bool exp =  (IsOrIsNot == SimpleBooleanLogic.Is);
                    // The expression exp ? eq : !eq is true when the outcome matches the
                    // expectation; its negation means failure.
                    if (!(exp? eq : !eq))
                    {
                        string message = "RadDatePicker selected date/time verification failed";
                        // Under "is not", the expected column shows the picker's own date, which
                        // is the value it was supposed to differ from.
                        string expected = ( IsOrIsNot == SimpleBooleanLogic.Is ? this.SelectedDate.ToShortDateString() : selectedDate.ToShortDateString());
                        throw new VerificationException(targetBrowser, this, message,
                            expected, selectedDate.ToShortDateString());
                    }
                    break;
                case RadPickerControlType.DateTimePicker:
                    RadDateTimePickerHtmlControl radDateTimePicker = ControlElement.As<RadDateTimePickerHtmlControl>();
                    DateTime selectedDateTime = radDateTimePicker.SelectedDate;

                    // Same Is/IsNot rule as the date branch, written inline and comparing the full
                    // DateTime.
                    if (!(IsOrIsNot == SimpleBooleanLogic.Is ? (this.SelectedDate == selectedDateTime) : 
                        (this.SelectedDate != selectedDateTime)))
                    {
                        string message = "RadDateTimePicker selected date/time verification failed";
                        // Uses a fixed "dd.MM.yyyy h:mm tt" pattern regardless of CurrentCulture;
                        // under en-US, 5 Jan 2001 14:30 prints as "05.01.2001 2:30 PM".
                        string expected = IsOrIsNot == SimpleBooleanLogic.Is ? this.SelectedDate.ToString("dd.MM.yyyy h:mm tt") : selectedDateTime.ToString("dd.MM.yyyy h:mm tt");
                        throw new VerificationException(targetBrowser, this, message,
                             expected, selectedDateTime.ToString("dd.MM.yyyy h:mm tt"));
                    }
                    break;
                case RadPickerControlType.TimePicker:
                    RadTimePickerHtmlControl radTimePicker = ControlElement.As<RadTimePickerHtmlControl>();
                    DateTime selectedTime = radTimePicker.SelectedDate;
                    // Unlike the other branches, cond is true on failure. Only ToShortTimeString
                    // text in the thread culture is compared, so dates and seconds are ignored.
                    // Under en-US, 09:15:10 and 09:15:50 on different days both read "9:15 AM" and
                    // count as equal.
                    bool cond = IsOrIsNot == SimpleBooleanLogic.Is ? 
                        (this.SelectedDate.ToShortTimeString() != selectedTime.ToShortTimeString()) : 
                        (this.SelectedDate.ToShortTimeString() == selectedTime.ToShortTimeString());
                    if (cond)
                    {
                        string message = "RadTimePicker selected date/time verification failed";
                        string expected = IsOrIsNot == SimpleBooleanLogic.Is ? this.SelectedDate.ToString("h:mm tt") : selectedTime.ToString("h:mm tt");
                        throw new VerificationException(targetBrowser, this, message,
                             expected, selectedTime.ToString("h:mm tt"));
                    }
                    break;
                default:
                    break;
            }
        }

        public override void ToCode()
        {
            base.ToCode();

            string errorMsg = "RadPicker selected date/time verification failed";
            // Passes the stored SelectedDate and whether it must equal the control's value, so the
            // generated check mirrors IsOrIsNot.
            ToCode(errorMsg, typeof(RadPickerHtmlControl), "SelectedDate", SelectedDate, IsOrIsNot == SimpleBooleanLogic.Is);
        }
        #endregion

    }
}
