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
            // The result of base initialization is ignored; availability rests only on the live
            // flag.
            base.Initialize( currentElement );

            RadCalendar rec = ControlElement.As<RadCalendar>();
            // The flag read here is both the expected value and the availability result.
            value = rec.AutoPostBack;

            // Returns the AutoPostBack flag itself, so this task is offered only when auto
            // postback is on and "disabled" is never displayed.
            return value;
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
