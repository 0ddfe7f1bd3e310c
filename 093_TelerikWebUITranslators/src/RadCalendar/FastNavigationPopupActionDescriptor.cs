/*
 * Records and replays one action on a calendar's fast-navigation popup. The navigation type picks
 * the action, and YearMonth carries the month or year cell text that the select actions need.
 * Execute performs that action on the live popup through FastNavigationPopupHtmlControl. ToCode
 * emits a call to the method of the same name on that control type. Description builds the step's
 * label from the same two values. The three switches must cover the same enum cases, so adding a
 * navigation type means extending all of them.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;            
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;

namespace Telerik.Web.UI.Translators.RadCalendar
{
    [DataContract(Name = "FastNavigationPopupActionDescriptor")]
    [Serializable]
    public class FastNavigationPopupActionDescriptor : RadControlAction
    {
        #region Fields (2) 

        /// <summary>
        /// Chooses the branch in Execute, ToCode and Description; a value none of the listed cases
        /// matches makes Execute and ToCode do nothing and Description return "Unknown operation".
        /// </summary>
        private PopupNavigationType popupNavigationType;
        /// <summary>
        /// Cell text passed to SelectMonth or SelectYear and shown in the label; it stays null when
        /// the two-argument constructor is used.
        /// </summary>
        private string yearMonth;

        #endregion Fields 

        #region Constructors (3) 

        /// <summary>
        /// Use this overload for the select actions and for NextYears or PreviousYears, whose
        /// labels print this text.
        /// </summary>
        public FastNavigationPopupActionDescriptor(Element currentRadCalendarFastNavigation, PopupNavigationType popupNavigationType, string yearMonth)
            : base("CalendarFastNavigation", currentRadCalendarFastNavigation)
        {
            this.popupNavigationType = popupNavigationType;
            this.yearMonth = yearMonth;

            // Associates the base's ControlName with FastNavigationPopupHtmlControl, the type that
            // Execute and ToCode work against.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(FastNavigationPopupHtmlControl));
        }
        
        /// <summary>
        /// For the button actions yearMonth stays null, so a select type built here sends null to
        /// SelectMonth or SelectYear and shows a blank after the colon.
        /// </summary>
        public FastNavigationPopupActionDescriptor(Element currentRadCalendarFastNavigation, PopupNavigationType popupNavigationType)
            : base("CalendarFastNavigation", currentRadCalendarFastNavigation)
        {
            this.popupNavigationType = popupNavigationType;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(FastNavigationPopupHtmlControl));
        }

        /// <summary>
        /// Used for serialization. Do not use.
        /// </summary>
        public FastNavigationPopupActionDescriptor() { }

        #endregion Constructors 

        #region Properties (3) 

        [Category("Behavior"), Description("The fast navigation action type.")]
        [DataMember]
        public PopupNavigationType NavigationType
        {
            get { return popupNavigationType; }
            set 
            { 
                popupNavigationType = value;
                // The string passed must equal the property name, or listeners that match on the
                // name miss the change.
                OnPropertyChanged("NavigationType");
            }
        }

        [Category("Behavior"), Description("The month or year cell string.")]
        [DataMember]
        public string YearMonth
        {
            get { return yearMonth; }
            set 
            { 
                yearMonth = value;
                OnPropertyChanged("YearMonth");
            }
        }

        /// <summary>
        /// Class Automation description.
        /// </summary>
        protected override string Description
        {
            get 
            {
                // Example: SelectYear with YearMonth "2010" gives "Fast Navigate -> Select Year:
                // 2010". NextYears and PreviousYears print only the stored text, so their label is
                // whatever the caller put in YearMonth; with null, string.Format prints it as
                // empty, giving "Fast Navigate -> ".
                switch (NavigationType)
                {
                    case PopupNavigationType.SelectMonth:
                        return "Fast Navigate -> Select Month: " + yearMonth;
                    case PopupNavigationType.SelectYear:
                        return "Fast Navigate -> Select Year: " + yearMonth;
                    case PopupNavigationType.ClickToday:
                        return "Fast Navigate -> Today button clicked";
                    case PopupNavigationType.ClickOk:
                        return "Fast Navigate -> Ok clicked ";
                    case PopupNavigationType.ClickCancel:
                        return "Fast Navigate -> Cancel clicked ";
                    case PopupNavigationType.NextYears:
                        return string.Format("Fast Navigate -> {0}", this.yearMonth);
                    case PopupNavigationType.PreviousYears:
                        return string.Format("Fast Navigate -> {0}", this.yearMonth);
                    default:
                        return "Unknown operation";
                }
            }
        }
        
        #endregion Properties 

        #region Methods (2) 

        // Public Methods (2) 

        public override void Execute(Browser browser)
        {
            // Wraps the recorded element as the popup control so its click and select methods can
            // run against the browser.
            FastNavigationPopupHtmlControl e = ControlElement.As<FastNavigationPopupHtmlControl>();
            // An unmatched enum value falls through without acting or raising an error.
            switch (popupNavigationType)
            {
                case PopupNavigationType.ClickOk:
                    e.ClickOk();
                    break;
                case PopupNavigationType.ClickCancel:
                    e.ClickCancel();
                    break;
                case PopupNavigationType.ClickToday:
                    e.ClickToday();
                    break;
                case PopupNavigationType.PreviousYears:
                    e.PreviousYears();
                    break;
                case PopupNavigationType.NextYears:
                    e.NextYears();
                    break;
                case PopupNavigationType.SelectMonth:
                    // YearMonth reads the same field that ToCode passes directly as yearMonth, so
                    // replay and generated code use the same text.
                    e.SelectMonth(this.YearMonth);
                    break;
                case PopupNavigationType.SelectYear:
                    e.SelectYear(this.YearMonth);
                    break;
            }
        }

        public override void ToCode()
        {
            // The base generation runs first, then one InvokeMethod call for the chosen action is
            // added.
            base.ToCode();
            PopupNavigationType e = NavigationType;
            switch (e)
            {
                case PopupNavigationType.ClickOk:
                    // Every call targets the name "CalendarFastNavigation", which the constructors
                    // also pass to the base, and FastNavigationPopupHtmlControl; only the method
                    // name and, for the select cases, the yearMonth argument differ.
                    InvokeMethod("CalendarFastNavigation", typeof(FastNavigationPopupHtmlControl), true, "ClickOk");
                    break;
                case PopupNavigationType.ClickToday:
                    InvokeMethod("CalendarFastNavigation", typeof(FastNavigationPopupHtmlControl), true, "ClickToday");
                    break;
                case PopupNavigationType.ClickCancel:
                    InvokeMethod("CalendarFastNavigation", typeof(FastNavigationPopupHtmlControl), true, "ClickCancel");
                    break;
                case PopupNavigationType.PreviousYears:
                    InvokeMethod("CalendarFastNavigation", typeof(FastNavigationPopupHtmlControl), true, "PreviousYears");
                    break;
                case PopupNavigationType.NextYears:
                    InvokeMethod("CalendarFastNavigation", typeof(FastNavigationPopupHtmlControl), true, "NextYears");
                    break;
                case PopupNavigationType.SelectMonth:
                    // The select cases add yearMonth as the method argument, matching what Execute
                    // passes to SelectMonth and SelectYear.
                    InvokeMethod("CalendarFastNavigation", typeof(FastNavigationPopupHtmlControl), true, "SelectMonth", this.yearMonth);
                    break;
                case PopupNavigationType.SelectYear:
                    InvokeMethod("CalendarFastNavigation", typeof(FastNavigationPopupHtmlControl), true, "SelectYear", this.yearMonth);
                    break;
            }
        }

        #endregion Methods 
    }
}
