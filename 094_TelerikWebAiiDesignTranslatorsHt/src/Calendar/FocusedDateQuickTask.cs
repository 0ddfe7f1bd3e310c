using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    /// <summary>
    /// Quick task controlling the FocusedDate RadCalendar property.
    /// </summary>
    public class FocusedDateQuickTask : RadControlQuickTask
    {
        #region Fields (1) 

        private DateTime focusedDate;

        #endregion Fields 

        #region Properties (1) 

        /// <summary>
        /// Text to display on the quick operation.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format( "focused date is '{0}'.", focusedDate.ToShortDateString() );
            }
        }

        #endregion Properties 

        #region Methods (2) 

        /// <summary>
        /// Initializes the properties required for the operation.
        /// </summary>
        public override bool Initialize( ITargetElement currentElement )
        {
            // Initialized without a control name, unlike the fast navigation tasks.
            base.Initialize( currentElement );

            RadCalendar rc = ControlElement.As<RadCalendar>();
            // The focused date recorded here becomes the expected value of the check.
            focusedDate = rc.FocusedDate;

            // Always offered whatever date is focused.
            return true;
        }

        /// <summary>
        /// Creates and returns the appropriate action.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            return new FocusedDateVerificationDescriptor( ControlElement, focusedDate );
        }

        #endregion Methods 
    }
}
