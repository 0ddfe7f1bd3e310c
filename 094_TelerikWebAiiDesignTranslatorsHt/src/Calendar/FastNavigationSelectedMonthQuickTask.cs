using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    /// <summary>
    /// Quick task controlling the SelectedMonth RadCalendar property.
    /// </summary>
    public class FastNavigationSelectedMonthQuickTask : RadControlQuickTask
    {
        #region Fields (1) 

        private string selectedMonth;

        #endregion Fields 

        #region Properties (1) 

        /// <summary>
        /// Text to display on the quick operation.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format( "selected month is '{0}'.", selectedMonth );
            }
        }

        #endregion Properties 

        #region Methods (2) 

        /// <summary>
        /// Initializes the properties required for the operation.
        /// </summary>
        public override bool Initialize( ITargetElement currentElement )
        {
            // The target is resolved as the fast navigation popup, not the calendar itself.
            base.Initialize( currentElement, "CalendarFastNavigation" );

            CalendarFastNavigationPopup cal = ControlElement.As<CalendarFastNavigationPopup>();
            // The month is recorded as the popup's text value and passed on unchanged.
            selectedMonth = cal.SelectedMonth;

            return true;
        }

        /// <summary>
        /// Creates and returns the appropriate action.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // Month and year share one descriptor; MonthOrYear.Month selects which popup value it
            // checks.
            return new FastNavigationSelectedMonthYearVerificationDescriptor( ControlElement, MonthOrYear.Month, selectedMonth );
        }

        #endregion Methods 
    }
}
