using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    /// <summary>
    /// Quick task controlling the PopupVisible RadCalendar property.
    /// </summary>
    public class FastNavigationVisibleQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Fields (1) 

        private bool state;

        #endregion Fields 

        #region Properties (1) 

        /// <summary>
        /// Text to display on the quick operation.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format( "popup is {0}.", state ? "visible" : "not visible" );
            }
        }

        #endregion Properties 

        #region Methods (2) 

        /// <summary>
        /// Initializes the properties required for the operation.
        /// </summary>
        public override bool Initialize( ITargetElement currentElement )
        {
            // The element is resolved as "CalendarFastNavigation" but then read through the
            // RadCalendar wrapper.
            base.Initialize( currentElement, "CalendarFastNavigation" );

            RadCalendar rc = ControlElement.As<RadCalendar>();
            // The popup state read here, visible or not, becomes the expected value of the check.
            state = rc.PopupVisible;

            // Always offered, whether or not the popup is visible.
            return true;
        }

        /// <summary>
        /// Creates and returns the appropriate action.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            return new FastNavigationVisibleVerificationDescriptor( ControlElement, state );
        }

        #endregion Methods 
    }
}
