using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadEditor
{
    /// <summary>
    /// QuickTask used to provide a quick UI access to the EditorSplitButtonVerificationDescriptor descriptor.
    /// </summary>
    public class EditorSplitButtonEnabledQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// The control is kept so DisplayMessage can read the command name later.
        /// </summary>
        private RadEditorSplitButtonHtmlControl radEditorSplitButton;
        private bool enabled;

        /// <summary> The friendly message used by RadControlQuckTask. </summary>
        protected override string DisplayMessage
        {
            // For example, a split button with command "ForeColor" that is disabled reads
            // "ForeColor is not enabled.".
            get { return string.Format("{0} {1} enabled.", radEditorSplitButton.CommandName, enabled ? "is" : "is not"); }
        }

        /// <summary>  Initializes the current quick tasks settings.  </summary>
        public override bool Initialize(Element currentElement)
        {
            // "RadEditorSplitButton" must match the control name of the descriptor so both refer
            // to the same locator.
            base.Initialize(currentElement, "RadEditorSplitButton");  //Assign the proper locator(control) identifier for this quick task and take care form invalid element passed.
            radEditorSplitButton = currentElement.As<RadEditorSplitButtonHtmlControl>();         //Book keep whatever state we need to display in the DisplayMessage property.
            // The enabled state at initialization becomes the expected value for the descriptor.
            enabled = radEditorSplitButton.Enabled;
            return true;
        }

        /// <summary> Return the quick tasks descriptor. </summary>
        public override AutomationDescriptor GetTask()
        {
            // The descriptor receives the captured flag, not a fresh read from the page.
            return new EditorSplitButtonEnabledVerificationDescriptor(ControlElement, enabled);        //Create and return the descriptor.
        }
    }
}
