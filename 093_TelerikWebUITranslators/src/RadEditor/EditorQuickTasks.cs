/*
 * Quick tasks that take a snapshot of an editor element's current state and turn it into a
 * ready-made verification. Initialize reads the live value and must run before DisplayMessage or
 * GetTask, because both use the fields it sets. One task captures the editor's selection HTML and
 * builds an exact-match selection verification. The other captures a tool command's enabled flag
 * and builds an enabled verification.
 */
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadEditor
{
    public class EditorSelectionHtmlQuickTask : RadControlQuickTask
    {
        private RadEditorHtmlControl radEditor;
        private string selectionHtml;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("selection html is: '{0}'", selectionHtml);
            }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadEditor");
            
            this.radEditor = currentElement.As<RadEditorHtmlControl>();
            // The selection is read once, here, so the verification expects exactly what was
            // selected when the task was initialized.
            this.selectionHtml = this.radEditor.SelectionHtml;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // Exact comparison means any later difference in the selection HTML, even whitespace,
            // fails the check.
            return new EditorSelectionHtmlVerificationDescriptor(ControlElement, selectionHtml, StringCompareType.Exact);
        }
    }
    #region EditorCommandEnabledQuickTask

    public class EditorCommandEnabledQuickTask : RadControlQuickTask
    {
        private RadEditorCommandHtmlControl radEditorCommand;
        private bool enabled;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("{0} {1} enabled.", radEditorCommand.CommandName, 
                    this.enabled ? "is" : "is not");
            }
        }

        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadEditorCommand");
            
            this.radEditorCommand = currentElement.As<RadEditorCommandHtmlControl>();
            // Captured at initialization; DisplayMessage and GetTask both report this stored
            // value, not a fresh read.
            this.enabled = this.radEditorCommand.Enabled;
            
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new EditorCommandEnabledVerificationDescriptor(ControlElement, enabled);
        }
    }
    #endregion
}
