/*
 * Quick task that records whether an editor dropdown tool is enabled and turns that into an
 * enabled-state verification. Initialize binds the element under the RadEditorDropDown name, keeps
 * the wrapped control and its Enabled flag, and always accepts. DisplayMessage names the tool by
 * its command name, so it needs Initialize to have run first.
 */
namespace Telerik.Web.UI.Translators.RadEditor
{
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;

    public class EditorDropDownEnabledQuickTask : RadControlQuickTask
    {
        RadEditorDropDownHtmlControl radEditorDropDown;
        bool enabled;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format(
                    "{0} {1} enabled.", this.radEditorDropDown.CommandName, enabled ? "is" : "is not"
                    );
            }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadEditorDropDown");
            this.radEditorDropDown = currentElement.As<RadEditorDropDownHtmlControl>();
            this.enabled = this.radEditorDropDown.Enabled;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // The expected value is the enabled state captured in Initialize.
            return new EditorDropDownEnabledVerificationDescriptor(
                this.ControlElement, enabled);
        }
    }
}
