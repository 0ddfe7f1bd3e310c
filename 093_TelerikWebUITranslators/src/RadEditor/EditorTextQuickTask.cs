/*
 * Builds a quick task that captures a RadEditor's text when an element is selected and turns it
 * into a text verification step that requires an exact match. Initialize must run first, because
 * it fills the text that DisplayMessage shows and GetTask uses.
 */
namespace Telerik.Web.UI.Translators.RadEditor
{
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;


    public class EditorTextQuickTask : RadControlQuickTask
    {
        private RadEditorHtmlControl radEditor = null;
        private string text;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format(" text is: '{0}'", text);
            }
        }

        public override bool Initialize(ArtOfTest.WebAii.ObjectModel.Element currentElement)
        {
            base.Initialize(currentElement, "RadEditor");
            this.radEditor = currentElement.As<RadEditorHtmlControl>();
            text = this.radEditor.Text;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // Exact comparison is fixed here; the step's CompareType property can change it
            // afterwards.
            return new EditorTextVerificationDescriptor(ControlElement, text, ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts.StringCompareType.Exact);
        }
    }
}
