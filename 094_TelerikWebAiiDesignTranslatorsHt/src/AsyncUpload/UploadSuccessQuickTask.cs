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
            // Unlike the progress tasks there is no zero guard, so with no uploaded files the
            // index is -1 and goes straight to the control lookups.
            index = upload.UploadedFilesCount - 1;
            fileName = upload.NameOfTheFileWithIndex(index);
            success = upload.FileWithIndexUploadedSuccessfully(index);
            return true;
        }
    }
}
