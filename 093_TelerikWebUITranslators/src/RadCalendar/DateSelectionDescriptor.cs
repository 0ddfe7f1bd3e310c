/*
 * Records one RadCalendar selection step of one of three kinds, chosen by SelectionType: a date
 * with the calendar's culture name, a column header click by day name, or a row header click by
 * week number. Each recording constructor fills only the fields its kind needs and registers
 * ControlName against RadCalendarHtmlControl. Description, Execute and ToCode all switch on
 * SelectionType and read only that kind's fields, so the other fields keep their defaults. For
 * both display and generated code, the date is turned into text with the stored culture.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Threading;

using Telerik.Web.UI.Translators.Common;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.TestTemplates;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.Web.UI.Translators.RadCalendar
{
    /// <summary>
    /// Represents the RadCalendar's day selection action
    /// </summary>
    [Serializable]
    [DataContract(Name = "DateSelectionDescriptor")]
    public class DateSelectionDescriptor : RadControlAction
    {
        #region Constructor

        /// <summary>
        /// Initializes new instance of the <see cref="DateSelectionDescriptor"/> type.
        /// </summary>
        public DateSelectionDescriptor(Element currentRadCalendar, CalendarSelectionType selectionType, DateTime date, string currentCalendarCulture)
            : base(currentRadCalendar)
        {
            this.selectionType = selectionType;
            this.selectedDate = date;
            this.currentCalendarCulture = currentCalendarCulture;
            // Sets the recording thread's culture to the calendar's while the descriptor is set up;
            // an unknown culture name throws here, and the recorder's culture is put back afterwards.
            CultureInfo recorderCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(this.currentCalendarCulture);
            TargetsCustomControlTypes.Add(ControlName, typeof(RadCalendarHtmlControl));
            Thread.CurrentThread.CurrentCulture = recorderCulture;
        }

        /// <summary>
        /// Column header recording: only dayOfWeek is set, and currentCalendarCulture stays null,
        /// so this form suits only the header kinds.
        /// </summary>
        public DateSelectionDescriptor(Element currentRadCalendar, CalendarSelectionType selectionType, string dayOfWeek)
            : base(currentRadCalendar)
        {
            this.selectionType = selectionType;
            this.dayOfWeek = dayOfWeek;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadCalendarHtmlControl));
        }
        /// <summary>
        /// Row header recording: only weekNumber is set, and the culture again stays null.
        /// </summary>
        public DateSelectionDescriptor(Element currentRadCalendar, CalendarSelectionType selectionType, int weekNumber)
            : base(currentRadCalendar)
        {
            this.selectionType = selectionType;
            this.weekNumber = weekNumber;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadCalendarHtmlControl));
        }

        /// <summary>
        /// Leaves every field at its default and registers no target control type.
        /// </summary>
        public DateSelectionDescriptor()
        { }

        #endregion

        [DataMember]
        [Category("Behavior")]
        [Description("The calendar selected date.")]
        public DateTime SelectedDate
        {
            get { return selectedDate; }
            set
            {
                selectedDate = value;
                // Each setter raises OnPropertyChanged with the exact property name, which has to
                // be kept in step if a property is renamed.
                OnPropertyChanged("SelectedDate");
            }
        }

        [DataMember]
        [Category("Behavior")]
        [Description("The calendar selection action type.")]
        public CalendarSelectionType SelectionType
        {
            get { return selectionType; }
            set
            {
                selectionType = value;
                OnPropertyChanged("SelectionType");
            }
        }

        [DataMember]
        [Category("Behavior")]
        [Description("The day of the week.")]
        public string DayOfWeek
        {
            get { return dayOfWeek; }
            set
            {
                dayOfWeek = value;
            OnPropertyChanged("DayOfWeek");
            }
        }

        [Category("Behavior")]
        [Description("The week number.")]
        [DataMember]
        public int WeekNumber
        {
            get { return weekNumber; }
            set {
                weekNumber = value;
            OnPropertyChanged("WeekNumber");
            }
        }

        [DataMember]
        [Category("Behavior")]
        [Description("The current culture which the calendar is using.")]
        public string CurrentCulture
        {
            get { return currentCalendarCulture; }
            set {
                currentCalendarCulture = value;
                OnPropertyChanged("CurrentCulture");
            }
        }
        

        #region Overriden Methods

        protected override string Description
        {
            get
            {
                switch (SelectionType)
                {
                    case CalendarSelectionType.SelectDate:
                        // Uses the "d" short date pattern of the stored culture: 5 March 2009
                        // shows as "3/5/2009" for "en-US" and as "05.03.2009" for "de-DE".
                        // CultureInfo.GetCultureInfo throws on a null or unknown name.
                        return String.Format("Select date '{0}'", selectedDate.ToString("d", CultureInfo.GetCultureInfo(this.CurrentCulture)));
                    case CalendarSelectionType.ColumnHeaderClick:
                        return String.Format("Column header is clicked on day '{0}'", dayOfWeek);
                    case CalendarSelectionType.RowHeaderClick:
                        return String.Format("Row header for week '{0}' clicked", weekNumber.ToString());
                    default:
                        // Any other enum value is shown only by its name in quotes.
                        return String.Format("'{0}' ", selectionType.ToString());
                }
            }
        }

        public override void Execute(Browser browser)
        {
            RadCalendarHtmlControl radCalendar = ControlElement.As<RadCalendarHtmlControl>();

            // Selection kinds not listed fall through, and nothing is done for them.
            switch (SelectionType)
            {
                case CalendarSelectionType.SelectDate:
                    radCalendar.SelectDate(SelectedDate, CurrentCulture);
                    break;
                case CalendarSelectionType.ColumnHeaderClick:
                    radCalendar.ColumnHeaderClick(DayOfWeek);
                    break;
                case CalendarSelectionType.RowHeaderClick:
                    radCalendar.RowHeaderClick(WeekNumber);
                    break;
            }
        }

        /// <summary>
        /// base.ToCode runs first, then one InvokeMethod call for the active selection kind; other
        /// kinds emit nothing more.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            switch (SelectionType)
            {
                case CalendarSelectionType.SelectDate:
                    // Uses the culture's general date-and-time format, not the short date of
                    // Description: 5 March 2009 in "en-US" becomes "3/5/2009 12:00:00 AM". The
                    // text and the culture name are both handed to InvokeMethod, so the generated
                    // call receives strings.
                    String dateToString = this.SelectedDate.ToString(CultureInfo.GetCultureInfo(this.CurrentCulture));
                    InvokeMethod(ControlName,
                                    typeof(RadCalendarHtmlControl),
                                    true,
                                    "SelectDate",
                                    dateToString,
                                    this.CurrentCulture);
                    break;
                case CalendarSelectionType.ColumnHeaderClick:
                    InvokeMethod(ControlName,
                                    typeof(RadCalendarHtmlControl),
                                    true,
                                    "ColumnHeaderClick",
                                    dayOfWeek);
                    break;
                case CalendarSelectionType.RowHeaderClick:
                    InvokeMethod(ControlName,
                                    typeof(RadCalendarHtmlControl),
                                    true,
                                    "RowHeaderClick",
                                    weekNumber);
                    break;
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// This value decides which of the fields below are meaningful.
        /// </summary>
        CalendarSelectionType selectionType;
        DateTime selectedDate;
        String dayOfWeek;
        /// <summary>
        /// A culture name such as "en-US", set only by the date constructor or the CurrentCulture
        /// property.
        /// </summary>
        string currentCalendarCulture;
        int weekNumber;

        #endregion
    }
}
