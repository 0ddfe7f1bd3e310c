using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Upload
{
    /// <summary>
    /// Quick task for RadUpload FileExtensionsString.
    /// </summary>
    public class FileExtensionQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Snapshot read in Initialize; the descriptor built by GetTask expects this exact string.
        /// </summary>
        private string extensions;

        /// <summary>
        /// Returns "allowed extensions are ..."
        /// </summary>
        protected override string DisplayMessage
        {
            get 
            { 
                return string.Format("allowed extensions are {0}", 
                        extensions);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new FileExtensionsVerificationDescriptor(ControlElement, extensions);
        }

        /// <summary>
        /// Expects RadUpload control type.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            var upload = ControlElement.As<RadUpload>();

            extensions = upload.FileExtensionsString;
            // Offered only when the upload reports a non-empty extensions string; null or empty
            // hides the task.
            return !string.IsNullOrEmpty(extensions);
        }
    }

    /// <summary>
    /// Quick task for the initial file input count; always offered, even when the count is 0.
    /// </summary>
    public class InitialFileCountQuickTask : RadControlQuickTask
    {
        private int count;

        /// <summary>
        /// Returns "initial file input count is...".
        /// </summary>
        protected override string DisplayMessage
        {
            get { return string.Format("initial file input count is '{0}'.", count); }
        }

        /// <summary>
        /// Returns an instance of <see cref="InputFileCountVerificationDescriptor"/>.
        /// </summary>
        /// <returns>An instance of <see cref="InputFileCountVerificationDescriptor"/>.</returns>
        public override AutomationDescriptor GetTask()
        {
            // Expects the count captured at Initialize, not the count at the time the step runs.
            return new InputFileCountVerificationDescriptor(ControlElement, UploadInputFileCountType.Initial, count);
        }

        /// <summary>
        /// Expects RadUpload control type.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            var upload = ControlElement.As<RadUpload>();
            
            count = upload.InitialFileInputCount;

            return true;
        }
    }

    /// <summary>
    /// Quick task for the current number of file inputs; always offered.
    /// </summary>
    public class InputFileCountQuickTask : RadControlQuickTask
    {
        private int count;

        /// <summary>
        /// Returns "input file count is...".
        /// </summary>
        protected override string DisplayMessage
        {
            get { return string.Format("input file count is '{0}'.", count); }
        }

        /// <summary>
        /// Returns an instance of <see cref="InputFileCountVerificationDescriptor"/>.
        /// </summary>
        /// <returns>An instance of <see cref="InputFileCountVerificationDescriptor"/>.</returns>
        public override AutomationDescriptor GetTask()
        {
            return new InputFileCountVerificationDescriptor(ControlElement, UploadInputFileCountType.Current, count);
        }

        /// <summary>
        /// Expects RadUpload control type.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            var upload = ControlElement.As<RadUpload>();
            
            // Read once here; inputs added or removed later do not change the expected value.
            count = upload.InputFiles.Count;

            return true;
        }
    }

    /// <summary>
    /// Quick task for the max file count.
    /// </summary>
    public class MaxFileCountQuickTask : RadControlQuickTask
    {
        private int count;

        protected override string DisplayMessage
        {
            get { return string.Format("max file count is '{0}'.", count); }
        }

        /// <summary>
        /// Returns an instance of <see cref="InputFileCountVerificationDescriptor"/>.
        /// </summary>
        /// <returns>An instance of <see cref="InputFileCountVerificationDescriptor"/>.</returns>
        public override AutomationDescriptor GetTask()
        {
            return new InputFileCountVerificationDescriptor(ControlElement, UploadInputFileCountType.Max, count);
        }

        /// <summary>
        /// Expects RadUpload control type.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            var upload = ControlElement.As<RadUpload>();
            count = upload.MaxFileCount;

            // Offered only when MaxFileCount is above 0; a count of 0 or less hides the task.
            return count > 0;
        }
    }
}
