using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    /// <summary>
    /// Quick task controlling the EnableMonthYearFastNavigation RadCalendar property.
    /// </summary>
    public class FastNavigationEnabledQuickTask : RadControlIsOrIsNotQuickTask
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
                // The outer string.Format receives a finished string with no placeholders and
                // returns it unchanged.
                return string.Format( string.Format( "fast navigation {0} enabled.", state ? "is" : "is not") );
            }
        }

        #endregion Properties 

        #region Methods (2) 

        /// <summary>
        /// Initializes the properties required for the operation.
        /// </summary>
        public override bool Initialize( ITargetElement currentElement )
        {
            // The control is resolved as "RadCalendar" before its fast navigation flag is read.
            base.Initialize( currentElement, "RadCalendar" );

            RadCalendar rc = ControlElement.As<RadCalendar>();
            state = rc.EnableMonthYearFastNavigation;

            // Always offered; the recorded state, true or false, becomes the expected value.
            return true;
        }

        /// <summary>
        /// Creates and returns the appropriate action.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            return new FastNavigationEnabledVerificationDescriptor( ControlElement, state );
        }

        #endregion Methods 
    }
}
