using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Editor
{
    /// <summary>
    /// Quick task for verifying RadEditor Commented Text.
    /// </summary>
    public class EditorCommentedTextQuickTask : RadControlQuickTask
    {
        private string commentedText;

        /// <summary>
        /// Initialize the Quicktasks.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            // The base call first sets ControlElement, which As<RadEditorComment>() relies on.
            RadEditorComment editorComment = this.ControlElement.As<RadEditorComment>();
            // CommentedText is captured once; DisplayMessage and GetTask reuse this value.
            commentedText = editorComment.CommentedText;
            // Returns true for every element, so the task is always offered.
            return true;
        }

        /// <summary>
        /// Returns the display message for this instance.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("RadEditor Commented Text is '{0}'", commentedText.ToString());
            }
        }

        /// <summary>
        /// Return the verification descriptor based on selected Quicktasks.
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            // The snapshot becomes the expected value of
            // EditorCommentedTextVerificationDescriptor.
            return new EditorCommentedTextVerificationDescriptor(this.ControlElement, commentedText);
        }
    }
}
