using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// QuickTask used to provide a quick UI access to the GroupExpandedVerificationDescriptor descriptor.
    /// </summary>
    public class GroupExpandedQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// Both values are read once in Initialize and handed unchanged to the descriptor in
        /// GetTask.
        /// </summary>
        private bool isExpanded;
        private string text;

        /// <summary> The friendly message used by RadControlQuckTask. </summary>
        protected override string DisplayMessage
        {
            // Only the captured expanded flag is shown; the header text appears in the
            // descriptor's own Description.
            get { return string.Format("{0} expanded.", isExpanded ? "is" : "is not"); }
        }

        /// <summary>  Initializes the current quick tasks settings.  </summary>
        public override bool Initialize(Element currentElement)
        {
            // "RadGridGroup" must equal the control name used by
            // GroupExpandedVerificationDescriptor so the task and the descriptor resolve the same
            // locator.
            base.Initialize(currentElement, "RadGridGroup");  //Assign the proper locator(control) identifier for this quick task and take care form invalid element passed.
            RadGridGroupHeaderHtmlControl groupHeader = currentElement.As<RadGridGroupHeaderHtmlControl>();         //Book keep whatever state we need to display in the DisplayMessage property.
            // The current expanded state becomes the expected state, so accepting the task asserts
            // that the group stays as it is now.
            isExpanded = groupHeader.Expanded;
            text = groupHeader.HeaderText;
            return true;
        }

        /// <summary> Return the quick tasks descriptor. </summary>
        public override AutomationDescriptor GetTask()
        {
            // The captured header text is passed along only for display; Verify does not compare
            // it.
            return new GroupExpandedVerificationDescriptor(ControlElement, isExpanded, text);        //Create and return the descriptor.
        }
    }
}
