using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadUpload
{
    /// <summary>
    /// Quick task that records the current number of file inputs of an upload control and offers a
    /// check that the count stays the same.
    /// </summary>
    public class InputFileCountQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// Holds the input file count to verify.
        /// </summary>
        int count;

        /// <summary>
        /// Gets the message as displayed on the tasks list.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("file inputs count is '{0}'", count);
            }
        }

        /// <summary>
        /// Get a the verification of the attribute required for this quick task.
        /// </summary>
        /// <returns>The verification to perform.</returns>
        public override AutomationDescriptor GetTask()
        {
            // The count captured in Initialize is passed on as the expected value, so the
            // verification checks against the state seen when the task was built.
            return new FileInputsCountVerificationDescriptor(this.ControlElement, count);
        }

        /// <summary>
        /// Sets the overall information required to perform the action. 
        /// This method is called after the element is recognized as a valid  control and 
        /// before it is being sent to the editor. If the method returns false (meaning that the quick task is 
        /// not in an acceptable state to execute), the quick task will not be displayed to the user.
        /// </summary>
        /// <param name="currentElement">The element to be checked for this control.</param>
        /// <returns></returns>
        public override bool Initialize(Element currentElement)
        {
            // The base call must run first so that ControlElement is set before GetTask builds the
            // descriptor from it.
            base.Initialize(currentElement);
            RadUploadHtmlControl radupload = currentElement.As<RadUploadHtmlControl>();
            this.count = radupload.InputFiles.Count;
            // Always offered, since any upload control has a file input count, including zero.
            return true;
        }
    }
}
