/*
 * Builds a progress-area verification for a RadAsyncUpload that has a progress area. Initialize
 * picks the newest uploaded file and records its name together with the control-wide
 * ProgressAreaVisible flag. GetTask passes the flag and the name to
 * ProgressAreaVisibleVerificationDescriptor.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.AsyncUpload
{
    public class ProgressAreaVisibleQuickTask: RadControlIsOrIsNotQuickTask
    {
        private int index;
        private bool visible;
        private string fileName;

        protected override string DisplayMessage
        {
            get { return string.Format("progress area is {0} visible for file ({1})",visible ? string.Empty : "not ",fileName); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ProgressAreaVisibleVerificationDescriptor(ControlElement, visible, fileName);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadAsyncUpload upload = ControlElement.As<RadAsyncUpload>();
            if (upload.HasProgressArea)
            {
                // Same rule as the inline progress task: the last file, or 0 when nothing is
                // uploaded. Here the index only selects the file name, because visibility is read
                // for the whole area.
                if (upload.UploadedFilesCount == 0)
                {
                    index = 0;
                }
                else
                {
                    index = upload.UploadedFilesCount - 1;
                }
                fileName = upload.NameOfTheFileWithIndex(index);
                visible = upload.ProgressAreaVisible;
                return true;
            }

            // A control without a progress area gets no task.
            return false;
        }
    }
}
