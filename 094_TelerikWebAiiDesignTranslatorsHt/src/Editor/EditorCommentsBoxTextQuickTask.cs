using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Editor
{
    /// <summary>
    /// Quick task for verifying RadEditor Comments box text.
    /// </summary>
    public class EditorCommentsBoxTextQuickTask : RadControlQuickTask
    {
        private string commentText;
        
        /// <summary>
        /// Initialize the Quicktasks.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // Sets ControlElement, which the cast below needs.
            base.Initialize(currentElement);
            RadEditorCommentsBox editorCommentsBox = this.ControlElement.As<RadEditorCommentsBox>();
            // Text captured once; DisplayMessage and GetTask show and expect this snapshot.
            commentText = editorCommentsBox.CommentsBoxText;
            // Returns true for any element, so the task is always offered.
            return true;
        }

        /// <summary>
        /// Returns the display message for this instance.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("RadEditor Comment box text is '{0}'", commentText.ToString());
            }
        }

        /// <summary>
        /// Return the verification descriptor based on selected Quicktasks.
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            // The snapshot becomes the expected text of the new descriptor.
            return new EditorCommentsBoxTextVerificationDescriptor(this.ControlElement, commentText);
        }
    }
}
