using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    /// <summary>
    /// Quick task controlling the AutoPostBack RadCalendar property.
    /// </summary>
    public class AutoPostBackQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Fields (1) 

        private bool value;

        #endregion Fields 

        #region Properties (1) 

        /// <summary>
        /// Text to display on the quick operation.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return  string.Format( "auto postback is {0}.", value ? "enabled" : "disabled" );
            }
        }

        #endregion Properties 

        #region Methods (2) 

        /// <summary>
        /// Initializes the properties required for the operation.
        /// </summary>
        public override bool Initialize( ITargetElement currentElement )
        {
            // The result of base initialization is ignored.
            base.Initialize( currentElement );

            RadCalendar rec = ControlElement.As<RadCalendar>();
            // The flag read here is the expected value.
            value = rec.AutoPostBack;

            // Offered for either AutoPostBack state, so the recorded check can expect enabled or
            // disabled.
            return true;
        }

        /// <summary>
        /// Creates and returns the appropriate action.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            return new AutoPostBackVerificationDescriptor( ControlElement, value );
        }

        #endregion Methods 
    }
}
