using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Editor
{
    /// <summary>
    /// Quick tasks for verifying if comments functionality is enabled.
    /// </summary>
    public class EditorCommentsEnabledQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isEnabled;
        
        /// <summary>
        /// Initialize the Quicktasks.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            // Base initialization runs first, so ControlElement is set before the cast below.
            base.Initialize(currentElement);
            RadEditor editor = this.ControlElement.As<RadEditor>();
            // Snapshot taken once; the message and the descriptor reuse it even if the page
            // changes later.
            isEnabled = editor.CommentsEnabled;
            // Always offered, whatever the editor state.
            return true;
        }

        /// <summary>
        /// Returns the display message for this instance.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // Both states make a valid check: the descriptor asserts whichever state was seen.
                return string.Format("RadEditor comments functionality {0} enabled.", (this.isEnabled ? "is" : "is not"));
            }
        }

        /// <summary>
        /// Return the verification descriptor based on selected Quicktasks.
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            return new EditorCommentsEnabledVerificationDescriptor(this.ControlElement, isEnabled);
        }
    }
}
