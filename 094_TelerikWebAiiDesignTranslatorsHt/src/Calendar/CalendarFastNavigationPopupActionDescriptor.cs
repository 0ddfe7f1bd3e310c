/*
 * Records and replays one step on a calendar's fast navigation popup: a PopupNavigationType
 * chooses among the OK, Cancel and Today buttons, the year-group arrows, and selecting a month or
 * year cell, with yearMonth naming the cell. Execute performs the chosen call on the live element
 * through CalendarFastNavigationPopup, and ToCode writes the same method name with the same
 * arguments into generated code, so both switches must be kept in step when a navigation type is
 * added. Setting NavigationType through its property also decides whether YearMonth can be edited,
 * and the DataContract name and namespace fix how the step is serialized.
 */
using System;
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
    /// Represents different possible actions that might be performed when the fast navigation popup in opened.
    /// </summary>
    [Serializable]
    [DataContract( Name = "FastNavigationPopupActionDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar")]
    public class CalendarFastNavigationPopupActionDescriptor : RadControlAction
    {
        /// <summary>
        /// Which popup action the step performs; the switches in Description, Execute and ToCode
        /// all branch on it.
        /// </summary>
        private PopupNavigationType popupNavigationType;
        /// <summary>
        /// Text of the month or year cell to pick; Execute and ToCode pass it only for SelectMonth
        /// and SelectYear, while Description also shows it for NextYears and PreviousYears.
        /// </summary>
        private string yearMonth;

        /// <summary>
        /// Constructor
        /// </summary>
        public CalendarFastNavigationPopupActionDescriptor(Element currentRadCalendarFastNavigation,
            PopupNavigationType popupNavigationType, string yearMonth)
            : base("CalendarFastNavigation", currentRadCalendarFastNavigation)
        {
            this.popupNavigationType = popupNavigationType;
            this.yearMonth = yearMonth;
            // Registers CalendarFastNavigationPopup as the custom control type under this step's
            // control name, the same type Execute converts to and ToCode names.
            this.TargetsCustomControlTypes.Add(this.ControlName,
                typeof(CalendarFastNavigationPopup));
        }

        /// <summary>
        /// Constructor for popups not requiring a yearMonth to perform the action - Ok, 
        /// Cancel and Today button Clicks.
        /// </summary>
        public CalendarFastNavigationPopupActionDescriptor( Element currentRadCalendarFastNavigation, 
            PopupNavigationType popupNavigationType)
            : base("CalendarFastNavigation", currentRadCalendarFastNavigation)
        {            
            // The field is written directly, so the read-only state of YearMonth is not updated
            // here and yearMonth stays null until YearMonth is set.
            this.popupNavigationType = popupNavigationType;
            this.TargetsCustomControlTypes.Add(this.ControlName,
                typeof(CalendarFastNavigationPopup));
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public CalendarFastNavigationPopupActionDescriptor()
        {
        }

        /// <summary>
        /// Property represents the action to be executed.
        /// </summary>
        [DataMember]
        [Description("The fast navigation action type.")]
        [Category("Behavior")]
        [PrimaryProperty]        
        [RefreshProperties(RefreshProperties.All)]
        public PopupNavigationType NavigationType
        {
            get
            {
                return popupNavigationType;
            }//get
            set
            {
                // Assigns first so that the change notification and SetReadOnlyProperties both see
                // the new value.
                popupNavigationType = value;
                OnPropertyChanged("NavigationType");
                // Must come after the assignment, because it reads NavigationType to decide
                // whether YearMonth is editable.
                SetReadOnlyProperties();
            }//set
        }

        /// <summary>
        /// Depending on the popupNavigationType property this property represents 
        /// either the year/month to be selected or the next/previous years group which chould be clicked.
        /// </summary>
        [DataMember]
        [Description("The month or year cell string. Valid values are the ones in the MonthNavigation cells.")]
        [Category("Behavior")]
        [PrimaryProperty]
        public string YearMonth
        {
            get
            {
                return this.yearMonth;
            }//get
            set
            {
                // Any string is kept, including null, with no check against the current navigation
                // type.
                this.yearMonth = value;
                OnPropertyChanged("YearMonth");
            }//set
        }

        /// <summary>
        /// Describes the current action.
        /// </summary>
        protected override string Description
        {
            get
            {
                // Branches on the property, which returns the same field used by Execute and
                // ToCode; for example SelectYear with yearMonth "2012" gives "Fast Navigate ->
                // Select Year: 2012".
                switch (this.NavigationType)
                {
                    case PopupNavigationType.SelectMonth:
                        return string.Format("Fast Navigate -> Select Month: " + yearMonth);

                    case PopupNavigationType.SelectYear:
                        return string.Format("Fast Navigate -> Select Year: " + yearMonth);

                    case PopupNavigationType.ClickToday:
                        return string.Format("Fast Navigate -> Today button clicked");

                    case PopupNavigationType.ClickOk:
                        return string.Format("Fast Navigate -> Ok clicked ");

                    case PopupNavigationType.ClickCancel:
                        return string.Format("Fast Navigate -> Cancel clicked ");

                    // The arrow steps take no argument when run, so yearMonth here is only label
                    // text.
                    case PopupNavigationType.NextYears:
                        return string.Format("Fast Navigate -> {0}", yearMonth);

                    case PopupNavigationType.PreviousYears:
                        return string.Format("Fast Navigate -> {0}", yearMonth);

                    // Reached for any enum value not listed above.
                    default:
                        return "Unknown operation";
                }
            }
        }

        /// <summary>
        /// Executes the popup action.
        /// </summary>
        public override void Execute(Browser browser)
        {
            // The recorded element is viewed as the popup wrapper before any button or cell call
            // is made.
            CalendarFastNavigationPopup fastNavigation = this.ControlElement.As<CalendarFastNavigationPopup>();
            // A value matching no case leaves the popup untouched.
            switch (this.NavigationType)
            {
                case PopupNavigationType.ClickOk:
                    fastNavigation.ClickOk();
                    break;

                case PopupNavigationType.ClickCancel:
                    fastNavigation.ClickCancel();
                    break;

                case PopupNavigationType.ClickToday:
                    fastNavigation.ClickToday();
                    break;

                case PopupNavigationType.PreviousYears:
                    fastNavigation.PreviousYears();
                    break;

                case PopupNavigationType.NextYears:
                    fastNavigation.NextYears();
                    break;

                case PopupNavigationType.SelectMonth:
                    // Passes the stored text as it is, so a null yearMonth reaches SelectMonth
                    // unchanged.
                    fastNavigation.SelectMonth(this.YearMonth);
                    break;

                case PopupNavigationType.SelectYear:
                    fastNavigation.SelectYear(this.YearMonth);
                    break;
            }
        }

        /// <summary>
        /// Generates the automation cod for this action.
        /// </summary>
        public override void ToCode()
        {
            // The base code generation runs before the switch appends the popup call.
            base.ToCode();

            PopupNavigationType navigation = this.NavigationType;
            switch (navigation)
            {
                case PopupNavigationType.ClickOk:
                    // Button clicks and year-group arrows use an empty argument array, matching
                    // the parameterless calls in Execute.
                    this.InvokeMethod("CalendarFastNavigation", typeof(CalendarFastNavigationPopup), true, "ClickOk", new object[] { });                    
                    break;

                case PopupNavigationType.ClickToday:
                    this.InvokeMethod("CalendarFastNavigation", typeof(CalendarFastNavigationPopup), true, "ClickToday", new object[] { });                    
                    break;

                case PopupNavigationType.ClickCancel:
                    this.InvokeMethod("CalendarFastNavigation", typeof(CalendarFastNavigationPopup), true, "ClickCancel", new object[] { });                    
                    break;

                case PopupNavigationType.PreviousYears:
                    this.InvokeMethod("CalendarFastNavigation", typeof(CalendarFastNavigationPopup), true, "PreviousYears", new object[] { });                    
                    break;

                case PopupNavigationType.NextYears:
                    this.InvokeMethod("CalendarFastNavigation", typeof(CalendarFastNavigationPopup), true, "NextYears", new object[] { });                    
                    break;

                case PopupNavigationType.SelectMonth:
                    // Month and year selection carry yearMonth as the single argument, mirroring
                    // SelectMonth and SelectYear in Execute.
                    this.InvokeMethod("CalendarFastNavigation", typeof(CalendarFastNavigationPopup), true, "SelectMonth", new object[] { yearMonth });
                    break;

                case PopupNavigationType.SelectYear:
                    this.InvokeMethod("CalendarFastNavigation", typeof(CalendarFastNavigationPopup), true, "SelectYear", new object[] { yearMonth });
                    break;
            }
        }

        /// <summary>
        /// Keeps YearMonth editable for the four types that show or use it and read-only for the
        /// three buttons that ignore it; for example switching to ClickOk locks it and switching
        /// back to SelectYear unlocks it. Constructors set the field directly, so this runs only
        /// through the NavigationType setter.
        /// </summary>
        private void SetReadOnlyProperties()
        {
            if (NavigationType == PopupNavigationType.SelectMonth ||
                NavigationType == PopupNavigationType.SelectYear ||
                NavigationType == PopupNavigationType.PreviousYears ||
                NavigationType == PopupNavigationType.NextYears)
            {
                DynamicReadOnlyProperties["YearMonth"] = false;
            }
            else
            {
                DynamicReadOnlyProperties["YearMonth"] = true;
            }
        }
    }
}
