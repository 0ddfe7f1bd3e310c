/*
 * Offers a verification of whether the most recently uploaded file of a RadAsyncUpload was
 * uploaded successfully. Initialize captures the last file's index, its name and its success flag.
 * GetTask hands all three to UploadSuccessVerificationDescriptor, which expects the same state.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.AsyncUpload
{
    public class UploadSuccessQuickTask : RadControlIsOrIsNotQuickTask
    {
        private int index;
        private bool success;
        private string fileName;

        protected override string DisplayMessage
        {
            // The display text shows the file index but not the file name, even though the name is
            // captured.
            get { return string.Format("file {0} is {1} uploaded successfully", index, success ? string.Empty : "not "); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new UploadSuccessVerificationDescriptor(ControlElement, success, index, fileName);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadAsyncUpload upload = ControlElement.As<RadAsyncUpload>();
            // With no uploaded files the index is -1, so the task is not offered and the
            // control lookups are skipped.
            index = upload.UploadedFilesCount - 1;
            if (index < 0)
            {
                return false;
            }
            fileName = upload.NameOfTheFileWithIndex(index);
            // With 4 uploaded files the index is 3, so the success state of the fourth file is
            // captured.
            success = upload.FileWithIndexUploadedSuccessfully(index);
            return true;
        }
    }
}
