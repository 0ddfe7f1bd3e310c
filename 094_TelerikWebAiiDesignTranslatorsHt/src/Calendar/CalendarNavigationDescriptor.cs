/*
 * Records and replays a month-navigation step on a RadCalendar: a CalendarNavigationType picks
 * next, previous, their fast variants, or opening the fast navigation popup. Execute calls the
 * matching RadCalendar method on the live element and ToCode writes the same parameterless call
 * under ControlName, so the two switches must list the same cases. MonthYear holds the month
 * reached and is used only in the step's description text; setting NavigationType makes it
 * read-only for OpenFastNavigation.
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
    /// Performs navigation between different months in calendar elements.
    /// </summary>
    [Serializable]
    [DataContract( Name = "CalendarNavigationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar")]
    public class CalendarNavigationDescriptor : RadControlAction
    {
        /// <summary>
        /// Chooses the calendar call; Description, Execute and ToCode all branch on this field.
        /// </summary>
        private CalendarNavigationType navigationType;
        /// <summary>
        /// Label text such as 'August 2011'; no navigation call receives it.
        /// </summary>
        private string monthYear;

        /// <summary>
        /// Constructor
        /// </summary>
        public CalendarNavigationDescriptor(Element currentRadCalendar,
            CalendarNavigationType navigationType, string monthYear)
            : base(currentRadCalendar)
        {
            this.navigationType = navigationType;
            this.monthYear = monthYear;
            // Registers RadCalendar as the custom type under this step's control name, the same
            // type ToCode names.
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadCalendar));
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public CalendarNavigationDescriptor()
        {
        }

        /// <summary>
        /// Navigation type to perform.
        /// </summary>
        [DataMember]
        [Description("The navigation type.")]
        [Category("Behavior")]
        [PrimaryProperty]
        [RefreshProperties(RefreshProperties.All)]
        public CalendarNavigationType NavigationType
        {
            get
            {
                return navigationType;
            }//get
            set
            {
                // Assigned before SetReadOnlyProperties, which reads the new NavigationType.
                navigationType = value;
                OnPropertyChanged("NavigationType");
                SetReadOnlyProperties();
            }//set
        }

        /// <summary>
        /// Specifies the month and year to navigate to(for example: 'August 2011'). Valid values are those displayed in the fast navigation top row
        /// </summary>
        [DataMember]
        [PrimaryProperty]
        [Description("The Month/year navigated to.")]
        [Category("Behavior")]
        public string MonthYear
        {
            get
            {
                return monthYear;
            }//get
            set
            {
                // No validation; the value only changes the Description text.
                monthYear = value;
                OnPropertyChanged("MonthYear");
            }//set
        }

        /// <summary>
        /// Describes the current action.
        /// </summary>
        protected override string Description
        {
            get
            {
                // For example FastNext with MonthYear "August 2011" gives "Navigate -> Fast Next
                // Month 'August 2011' ".
                switch (this.navigationType)
                {
                    case CalendarNavigationType.Next:
                        return
                            string.Format("Navigate -> Next Month '{0}' ", MonthYear);

                    case CalendarNavigationType.FastNext:
                        return
                            string.Format("Navigate -> Fast Next Month '{0}' ", MonthYear);

                    case CalendarNavigationType.Previous:
                        return
                            string.Format("Navigate -> Previous Month '{0}' ", MonthYear);

                    case CalendarNavigationType.FastPrevious:
                        return
                            string.Format("Navigate -> Fast Previous Month '{0}' ", MonthYear);
                    
                    case CalendarNavigationType.OpenFastNavigation:
                        // Opening the popup reaches no month, so MonthYear is left out of the
                        // text.
                        return "Navigate -> Open FastNavigation popup ";

                    // Covers any value not listed, which Execute and ToCode also skip without
                    // acting.
                    default:
                        return "Unknown operation";
                }
            }
        }

        /// <summary>
        /// Executes the current action.
        /// </summary>
        public override void Execute(Browser browser)
        {
            // Viewed as RadCalendar each time the step runs; the navigation calls take no
            // arguments, so MonthYear plays no part here.
            RadCalendar calendar = ControlElement.As<RadCalendar>();            
            switch (navigationType)
            {
                case CalendarNavigationType.Next:
                    calendar.Next();
                    break;
                case CalendarNavigationType.FastNext:
                    calendar.FastNext();
                    break;
                case CalendarNavigationType.Previous:
                    calendar.Previous();
                    break;
                case CalendarNavigationType.FastPrevious:
                    calendar.FastPrevious();
                    break;
                case CalendarNavigationType.OpenFastNavigation:
                    calendar.OpenFastNavigation();
                    break;

            }
        }

        /// <summary>
        /// Generates the automation code for the current descriptor.
        /// </summary>
        public override void ToCode()
        {
            // The base code generation runs first; each case then appends one parameterless
            // RadCalendar call named after the navigation type.
            base.ToCode();
            switch (navigationType)
            {
                case CalendarNavigationType.Next:                    
                    this.InvokeMethod(ControlName, typeof(RadCalendar), true, "Next", new object[] { });
                    break;

                case CalendarNavigationType.FastNext:
                    this.InvokeMethod(ControlName, typeof(RadCalendar), true, "FastNext", new object[] { });
                    break;

                case CalendarNavigationType.Previous:
                    this.InvokeMethod(ControlName, typeof(RadCalendar), true, "Previous", new object[] { });
                    break;

                case CalendarNavigationType.FastPrevious:
                    this.InvokeMethod(ControlName, typeof(RadCalendar), true, "FastPrevious", new object[] { });
                    break;

                case CalendarNavigationType.OpenFastNavigation:
                    this.InvokeMethod(ControlName, typeof(RadCalendar), true, "OpenFastNavigation", new object[] { });
                    break;
            }
        }

        /// <summary>
        /// Only OpenFastNavigation makes MonthYear read-only, since that step shows no month; every
        /// other type leaves it editable. Constructors set the field directly, so this runs only
        /// through the NavigationType setter.
        /// </summary>
        private void SetReadOnlyProperties()
        {            
            if (NavigationType == CalendarNavigationType.OpenFastNavigation)
            {
                DynamicReadOnlyProperties["MonthYear"] = true;                
            }
            else
            {
                DynamicReadOnlyProperties["MonthYear"] = false;                
            }
        }
    }
}
