using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    /// <summary>
    /// Quick task controlling the IsMultiMonth RadCalendar property.
    /// </summary>
    public class IsMultiMonthQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Fields (1) 
        bool value;

        #endregion Fields 

        #region Properties (1) 

        /// <summary>
        /// Text to display on the quick operation.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format( "{0} in multi month mode.", value ? "is" : "is not" );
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
            // IsMultiMonth is both the expected value and the availability result.
            value = rec.IsMultiMonth;

            // Returns the flag itself, so this task appears only in multi month mode and "is not"
            // is never shown.
            return value;
        }

        /// <summary>
        /// Creates and returns the appropriate action.
        /// </summary>
        public override AutomationDescriptor GetTask()
        {
            return new IsMultiMonthVerificationDescriptor( ControlElement, value );
        }

        #endregion Methods 
    }
}
