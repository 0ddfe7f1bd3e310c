using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Editor
{
    /// <summary>
    /// Quick task for verifying RadEditor comment.
    /// </summary>
    public class EditorCommentTextQuickTask : RadControlQuickTask
    {
        private string commentText;

        /// <summary>
        /// Initialize the Quicktasks.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // Must run first: it sets the ControlElement used by the cast.
            base.Initialize(currentElement);
            RadEditorComment editorComment = this.ControlElement.As<RadEditorComment>();
            // Comment read once here; later edits in the page are not reflected until Initialize
            // runs again.
            commentText = editorComment.Comment;
            return true;
        }

        /// <summary>
        /// Returns the display message for this instance.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("RadEditor Comment is '{0}'", commentText.ToString());
            }
        }

        /// <summary>
        /// Return the verification descriptor based on selected Quicktasks.
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            // Passes the element and the snapshot; the descriptor also registers RadEditorComment
            // as its target type.
            return new EditorCommentTextVerificationDescriptor(this.ControlElement, commentText);
        }
    }
}
