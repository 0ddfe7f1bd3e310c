using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadToolTip
{
    /// <summary>
    /// QuickTask used to provide a quick UI access to the ToolTipModalVerificationDescriptor descriptor.
    /// </summary>
    public class ToolTipModalQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// Captured in Initialize and passed unchanged to the descriptor.
        /// </summary>
        private bool modal;

        /// <summary> The friendly message used by RadControlQuckTask. </summary>
        protected override string DisplayMessage
        {
            // For example, " is modal." or " is not modal.".
            get { return string.Format(" {0} modal.", modal ? "is" : "is not"); }
        }

        /// <summary>  Initializes the current quick tasks settings.  </summary>
        public override bool Initialize(Element currentElement)
        {
            // No control identifier is passed here, so the base default is used.
            base.Initialize(currentElement);  //Assign the proper locator(control) identifier for this quick and take care form invalid element passed.
            RadToolTipHtmlControl tooltip = currentElement.As<RadToolTipHtmlControl>();         //Book keep whatever state we need to display in the DisplayMessage property.
            // The current modal state becomes the expected value of the descriptor.
            modal = tooltip.Modal;
            return true;
        }

        /// <summary> Return the quick tasks descriptor. </summary>
        public override AutomationDescriptor GetTask()
        {
            return new ToolTipModalVerificationDescriptor(ControlElement, modal);        //Create and return the descriptor.
        }
    }
}
