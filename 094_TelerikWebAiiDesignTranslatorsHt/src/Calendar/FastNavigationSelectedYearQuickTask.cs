using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    /// <summary>
    /// Quick task controlling the SelectedYear RadCalendar property.
    /// </summary>
    public class FastNavigationSelectedYearQuickTask : RadControlQuickTask
    {
        #region Fields (1) 

        private int selectedYear;

        #endregion Fields 

        #region Properties (1) 

        /// <summary>
        /// Text to display on the quick operation.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format( "selected year is '{0}'.", selectedYear.ToString() );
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
            // The year is kept as an int here and passed to the descriptor as text.
            selectedYear = cal.SelectedYear;

            return true;
        }

        /// <summary>
        /// Creates and returns the appropriate action.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            // The shared descriptor takes text, so 2024 is passed as "2024" with MonthOrYear.Year.
            return new FastNavigationSelectedMonthYearVerificationDescriptor( ControlElement, MonthOrYear.Year, selectedYear.ToString() );
        }

        #endregion Methods 
    }
}
