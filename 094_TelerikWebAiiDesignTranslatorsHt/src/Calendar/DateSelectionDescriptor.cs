using System;
using System.Threading;
using System.Globalization;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    /// <summary>
    /// Represents different selection types that can be made in RadCalendar element
    /// </summary>
    [Serializable]
    [DataContract( Name = "DateSelectionDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar")]
    public class DateSelectionDescriptor : RadControlAction
    {        
        /// <summary>
        /// The constructors fill only the fields their selection type uses: date and culture,
        /// dayOfWeek, weekNumber, or none for ViewSelectorClick. The rest keep their defaults.
        /// </summary>
        private CalendarSelectionType selectionType;
        private DateTime selectedDate;
        private DateTime dateToNavigate;
        private string dayOfWeek;
        private string currentCalendarCulture;
        private int weekNumber;
        private bool navigateBeforeSelection;
        private bool shiftKey;

        /// <summary>
        /// Constructor
        /// </summary>
        public DateSelectionDescriptor(Element currentRadCalendar, CalendarSelectionType selectionType,
            DateTime date, string currentCalendarCulture)
            : base(currentRadCalendar)
        {            
            this.selectionType = selectionType;
            this.selectedDate = date;
            this.currentCalendarCulture = currentCalendarCulture;
            // Sets the culture of the calling thread while the descriptor is set up, and puts the
            // recorder's culture back afterwards. A null culture name throws ArgumentNullException
            // and an unknown one throws CultureNotFoundException.
            CultureInfo recorderCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(this.currentCalendarCulture);
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadCalendar));
            Thread.CurrentThread.CurrentCulture = recorderCulture;
        }

        /// <summary>
        /// Constructor for string based selection
        /// </summary>
        public DateSelectionDescriptor(Element currentRadCalendar, CalendarSelectionType selectionType,
            string dayOfWeek)
            : base(currentRadCalendar)
        {
            this.selectionType = selectionType;                       
            this.dayOfWeek = dayOfWeek;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadCalendar));
        }

        /// <summary>
        /// Constructor for int based selection descriptor
        /// </summary>
        public DateSelectionDescriptor(Element currentRadCalendar, CalendarSelectionType selectionType,
            int weekNumber)
            : base(currentRadCalendar)
        {
            this.selectionType = selectionType;
            this.weekNumber = weekNumber;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadCalendar));
        }

        /// <summary>
        /// Constructor for CalendarSelectionType.ViewSelectorClick
        /// </summary>
        public DateSelectionDescriptor(Element currentRadCalendar, CalendarSelectionType selectionType)
            : base(currentRadCalendar)
        {
            this.selectionType = selectionType;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadCalendar));
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public DateSelectionDescriptor()
        {
        }

        /// <summary>
        /// Specifies the date to be selected. This property takes effect when the SelectionType is set to CalendarSelectionType.SelectDate.
        /// <para>This date and the CurrentCulture are used to create a string and this is used to identify the cell to be clicked.
        /// If this is not already set, then RadCalendar creation code will be executed and used when this date is selected. </para>
        /// </summary>
        [DataMember]
        [Description("The calendar selected date.")]
        [Category("Behavior")]
        [DataDriven]
        public DateTime SelectedDate
        {
            get
            {
                return selectedDate;
            }//get
            set
            {
                selectedDate = value;
                OnPropertyChanged("SelectedDate");
            }//set
        }
       
        /// <summary>
        /// Specifies the action to perform in RadCalendar. 
        /// Valid values are: SelectDate, ColumnHeaderClicked, RowHeaderClicked, ViewSelectorClick.
        /// </summary>
        [DataMember]
        [PrimaryProperty]
        [RefreshProperties(RefreshProperties.All)]
        [Description("The calendar selection action type.")]
        [Category("Behavior")]
        public CalendarSelectionType SelectionType
        {
            get
            {
                return selectionType;
            }//get
            set
            {
                selectionType = value;
                OnPropertyChanged("SelectionType");
                SetReadOnlyProperties();
            }//set
        }

        /// <summary>
        /// Specifies the dayOfWeek to by clicked. TThis property takes effect when
        /// the SelectionType is set to CalendarSelectionType.ColumnHeaderClick.
        /// </summary>
        [DataMember]
        [PrimaryProperty]
        [Description("The day of the week. Valid values are those which are displayed in the tooltip of the column header cells.")]
        [Category("Behavior")]
        public string DayOfWeek
        {
            get
            {
                return dayOfWeek;
            }//get
            set
            {
                dayOfWeek = value;
                OnPropertyChanged("DayOfWeek");
            }//set
        }

        /// <summary>
        /// Saved under the name "ShiftKey". With EmitDefaultValue false a false value is left out,
        /// and with IsRequired false data without the member loads as false.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false, Name = "ShiftKey")]
        [DefaultValue(false)]
        [Description("Whether to hold the shift key while clicking")]
        [Category("Behavior")]
        public bool IsRangeSelectionWithKey
        {
            get
            {
                return shiftKey;
            }
            set
            {
                // The change event fires only on a real change, and carries the saved name
                // "ShiftKey" rather than the property name.
                if (shiftKey != value)
                {
                    shiftKey = value;
                    OnPropertyChanged("ShiftKey");
                }
            }
        }
        /// <summary>
        /// Specifies the weekNumber of the row header clicked counting DOWN from the first one in RadCalendar.
        /// This value can vary between 1 and 6. This property takes effect when the SelectionType is set to CalendarSelectionType.RowHeaderClick.
        /// </summary>
        [DataMember]
        [PrimaryProperty]
        [Description("The week number.")]
        [Category("Behavior")]
        public int WeekNumber
        {
            get
            {
                return weekNumber;
            }//get
            set
            {
                weekNumber = value;
                OnPropertyChanged("WeekNumber");
            }//set
        }

        /// <summary>
        /// The current culture which the calendar is using.
        /// </summary>
        [DataMember]
        [Description("The current culture which the calendar is using.")]
        [Category("Behavior")]
        public string CurrentCulture
        {
            get
            {
                return currentCalendarCulture;
            }//get
            set
            {
                currentCalendarCulture = value;
                OnPropertyChanged("CurrentCulture");
            }//set
        }

        /// <summary>
        /// When set to true, will navigate to the date defined in the DateToNavigate property.
        /// </summary>
        [DataMember]
        [Description("When set to true, will navigate to a specific date defined in the DateToNavigate property.")]
        [Category("Behavior")]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(false)]
        public bool NavigateBeforeSelection
        {
            get
            {
                return navigateBeforeSelection;
            }//get
            set
            {
                navigateBeforeSelection = value;
                OnPropertyChanged("FocusBeforeSelection");
            }//set
        }

        /// <summary>
        /// The date to navigate to before selection. The default value is the date to be selected.
        /// </summary>
        [DataMember]
        [DataDriven]
        [Description("The date to navigate to before selection. The default value is the date to be selected.")]
        [Category("Behavior")]
        public DateTime DateToNavigate
        {
            get
            {
                // DateTime.MinValue means not set. With SelectedDate 15 Aug 2011 and nothing
                // assigned, this returns 15 Aug 2011, and assigning MinValue brings back that
                // fallback.
                if (this.dateToNavigate != DateTime.MinValue)
                    return this.dateToNavigate;

                return this.selectedDate;
            }//get
            set
            {
                this.dateToNavigate = value;
                OnPropertyChanged("DateToNavigate");
            }//set
        }

        /// <summary>
        /// Describes the current action.
        /// </summary>
        protected override string Description
        {
            get
            {
                switch (this.SelectionType)
                {
                    case CalendarSelectionType.SelectDate:
                        // Uses the short date pattern of the calendar culture.
                        return string.Format("Select date '{0}'", selectedDate.ToString("d", CultureInfo.GetCultureInfo(this.CurrentCulture)));

                    case CalendarSelectionType.ColumnHeaderClick:
                        return string.Format("Column header is clicked on day '{0}'", dayOfWeek);


                    case CalendarSelectionType.RowHeaderClick:
                        // For example, week 2 gives: Row header for week '2' clicked.
                        return string.Format("Row header for week '{0}' clicked", weekNumber.ToString());

                    case CalendarSelectionType.ViewSelectorClick:
                        return "'ViewSelector' is clicked";

                    default:
                        return string.Format("'{0}' ", selectionType.ToString());
                }
            }
        }
        
        /// <summary>
        /// Performs the selection on the calendar: the same calls, in the same order, that ToCode writes.
        /// </summary>
        public override void Execute(Browser browser)
        {
            RadCalendar calendar = ControlElement.As<RadCalendar>();
            switch (this.SelectionType)
            {
                case CalendarSelectionType.SelectDate:
                    if (NavigateBeforeSelection)
                        calendar.NavigateToDate(DateToNavigate.Year, DateToNavigate.Month, DateToNavigate.Day);
                    calendar.SelectDate(this.SelectedDate, this.CurrentCulture, this.IsRangeSelectionWithKey);
                    break;
                case CalendarSelectionType.ColumnHeaderClick:
                    calendar.ColumnHeaderClick(dayOfWeek);
                    break;
                case CalendarSelectionType.RowHeaderClick:
                    calendar.RowHeaderClick(weekNumber);
                    break;
                case CalendarSelectionType.ViewSelectorClick:
                    calendar.ViewSelectorClick();
                    break;
            }
        }

        /// <summary>
        /// Generates the automation code for the current descriptor.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            string dateToBeSelectedString;
            // SelectDate can emit two calls; the other types emit one, each passing only the field
            // its type uses. A type outside these four adds nothing beyond the base output.
            switch (this.SelectionType)
            {
                case CalendarSelectionType.SelectDate:
                    // Navigation is emitted before the selection so the target month is showing
                    // when the cell is looked up. The call takes year, month and day as numbers,
                    // e.g. 2011, 8, 15.
                    if(NavigateBeforeSelection)
                        this.InvokeMethod(this.ControlName, typeof(RadCalendar), true, "NavigateToDate", new object[] { DateToNavigate.Year, DateToNavigate.Month, DateToNavigate.Day});                    

                    // CurrentCulture must name a valid culture, or GetCultureInfo throws; the
                    // string, int and parameterless constructors leave it null. The general
                    // pattern applies, so en-US gives "8/15/2011 12:00:00 AM". The same name goes
                    // into the call beside that string.
                    dateToBeSelectedString = this.SelectedDate.ToString(CultureInfo.GetCultureInfo(this.CurrentCulture));
                    this.InvokeMethod(this.ControlName, typeof(RadCalendar), true, "SelectDate", new object[] { dateToBeSelectedString, this.CurrentCulture, this.IsRangeSelectionWithKey });                    
                    break;

                case CalendarSelectionType.ColumnHeaderClick:
                    this.InvokeMethod(this.ControlName, typeof(RadCalendar), true, "ColumnHeaderClick", new object[] { dayOfWeek });                    
                    break;

                case CalendarSelectionType.RowHeaderClick:
                    this.InvokeMethod(this.ControlName, typeof(RadCalendar), true, "RowHeaderClick", new object[] { weekNumber });                    
                    break;

                case CalendarSelectionType.ViewSelectorClick:
                    this.InvokeMethod(this.ControlName, typeof(RadCalendar), true, "ViewSelectorClick", new object[] { });                    
                    break;
            }
        }

        private void SetReadOnlyProperties()
        {
            // Exactly one of SelectedDate, DayOfWeek and WeekNumber is editable per type, and
            // ViewSelectorClick or any other value locks all three. CurrentCulture, DateToNavigate
            // and NavigateBeforeSelection are never locked here. Only the SelectionType setter
            // runs this.
            if (SelectionType == CalendarSelectionType.SelectDate)
            {
                DynamicReadOnlyProperties["WeekNumber"] = true;                
                DynamicReadOnlyProperties["DayOfWeek"] = true;
                DynamicReadOnlyProperties["SelectedDate"] = false;                
            }
            else if (SelectionType == CalendarSelectionType.ColumnHeaderClick)
            {
                DynamicReadOnlyProperties["SelectedDate"] = true;
                DynamicReadOnlyProperties["DayOfWeek"] = false;
                DynamicReadOnlyProperties["WeekNumber"] = true;
            }
            else if(SelectionType == CalendarSelectionType.RowHeaderClick)
            {                
                DynamicReadOnlyProperties["SelectedDate"] = true;
                DynamicReadOnlyProperties["WeekNumber"] = false;
                DynamicReadOnlyProperties["DayOfWeek"] = true;                
            }
            else
            {                
                DynamicReadOnlyProperties["SelectedDate"] = true;
                DynamicReadOnlyProperties["WeekNumber"] = true;
                DynamicReadOnlyProperties["DayOfWeek"] = true;
            }
        }
    }
}
