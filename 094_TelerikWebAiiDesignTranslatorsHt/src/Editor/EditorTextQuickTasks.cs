using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Editor
{
    // The quick tasks that EditorTextVerificationDescriptor and EditorSelectionHtmlVerificationDescriptor
    // offer, written after the older EditorTextQuickTask of Telerik.Web.UI.Translators on this part's
    // design API.

    /// <summary>
    /// Captures the editor text when the task is offered and proposes an exact comparison with it.
    /// </summary>
    public class EditorTextQuickTask : RadControlQuickTask
    {
        string text;

        protected override string DisplayMessage { get { return string.Format("text is: '{0}'", text); } }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadEditor");
            RadEditor editor = this.ControlElement.As<RadEditor>();
            this.text = editor.Text;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new EditorTextVerificationDescriptor(ControlElement, text, StringCompareType.Exact);
        }
    }

    /// <summary>
    /// Captures the html of the editor's selection when the task is offered and proposes an exact comparison
    /// with it.
    /// </summary>
    public class EditorSelectionHtmlQuickTask : RadControlQuickTask
    {
        string selectionHtml;

        protected override string DisplayMessage { get { return string.Format("selection html is: '{0}'", selectionHtml); } }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadEditor");
            RadEditor editor = this.ControlElement.As<RadEditor>();
            this.selectionHtml = editor.SelectionHtml;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new EditorSelectionHtmlVerificationDescriptor(ControlElement, selectionHtml, StringCompareType.Exact);
        }
    }
}
