using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;


namespace Telerik.Web.UI.Translators.RadComboBox
{
    /// <summary>
    /// The Open Quick Task for combo box.
    /// </summary>
    public class DropDownOpenQuickTask : RadControlQuickTask
    {
        private bool isOpen;
        /// <summary>
        /// Gets the display message
        /// </summary>
        protected override string DisplayMessage
        {
            get { return string.Format("drop down is {0}", isOpen ? "opened": "closed"); }
        }

        /// <summary>
        /// Gets the verification description
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            return new DropDownOpenVerificationDescriptor(ControlElement, isOpen);
        }
        /// <summary>
        /// Intializes the descriptor
        /// </summary>
        /// <param name="currentElement">The current element</param>
        /// <returns></returns>
        public override bool Initialize(Element currentElement)
        {

            // No control name is passed to the base here, unlike the grid quick tasks.
            base.Initialize(currentElement);

            RadComboBoxHtmlControl element = currentElement.As<RadComboBoxHtmlControl>();

            // The visible state is captured now; the verification expects this same state at
            // replay.
            isOpen = element.DropDownVisible;
            return true;
        }

    }
}
