/*
 * Builds a quick task that reads a RadEditor's current mode when an element is selected and turns
 * it into a mode verification step expecting that same mode. Initialize must run before
 * DisplayMessage or GetTask, because both use the mode it captures.
 */
namespace Telerik.Web.UI.Translators.RadEditor
{
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;

    public class EditorModeQuickTask : RadControlQuickTask
    {
        private RadEditorHtmlControl radEditor = null;
        private RadEditorMode mode;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format(" mode is: '{0}'", mode.ToString());
            }
        }

        public override bool Initialize(ArtOfTest.WebAii.ObjectModel.Element currentElement)
        {
            base.Initialize(currentElement, "RadEditor");
            this.radEditor = currentElement.As<RadEditorHtmlControl>();
            // The mode is captured once here, so later changes on the page do not reach this task.
            mode = this.radEditor.Mode;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new EditorModeVerificationDescriptor(ControlElement, mode);
        }
    }
}
