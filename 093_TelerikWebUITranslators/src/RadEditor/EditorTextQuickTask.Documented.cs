using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Exceptions;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

namespace Telerik.Web.UI.Translators.RadEditor
{
    /// <summary>
    /// Holds state on all aspects of editor's html text.
    /// </summary>
    public class EditorTextQuickTask
    : RadControlQuickTask
    {
        #region Private
        /// <summary>
        /// The editor is wrapped once in Initialize and kept for this task.
        /// </summary>
        private RadEditorHtmlControl radEditor;
        private string text;
        #endregion

        #region Public
        /// <summary>
        /// Initialize for editor object.
        /// </summary>
        /// <param name="currentElement">The editor element.</param>
        /// <returns>Always true.</returns>
        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "RadEditor");
            radEditor = currentElement.As<RadEditorHtmlControl>();
            // The text is captured when Initialize runs, so the task suggests the value shown at
            // that moment and not the value when it is accepted.
            this.text = radEditor.Text;
            return true;
        }
        #endregion

        #region Protected

        /// <summary>
        /// Displayed message.
        /// </summary>
        protected override string DisplayMessage
        {
            get { return string.Format(" text is: '{0}'", this.text); }
        }

        /// <summary>
        /// Gets the verification task.
        /// </summary>
        /// <returns>The verification descriptor.</returns>
        public override AutomationDescriptor GetTask()
        {
            // The suggested verification uses an exact string comparison against the captured
            // text.
            return new EditorTextVerificationDescriptor(ControlElement, this.text, StringCompareType.Exact);
        }
        #endregion
    }
}
