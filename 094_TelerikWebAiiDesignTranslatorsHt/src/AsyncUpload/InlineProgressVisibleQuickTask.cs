/*
 * Builds an inline-progress verification for the newest uploaded file of a RadAsyncUpload.
 * Initialize picks a file index, then reads that file's name and whether inline progress is shown
 * for it. GetTask passes all three values to InlineProgressVisibleVerificationDescriptor. The task
 * is offered only when the control has inline progress enabled.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.AsyncUpload
{
    public class InlineProgressVisibleQuickTask: RadControlIsOrIsNotQuickTask
    {
        private int index;
        private bool visible;
        private string fileName;

        protected override string DisplayMessage
        {
            get { return string.Format("inline progress is {0} visible for file {1} ({2})", visible ? string.Empty : "not ", index, fileName); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new InlineProgressVisibleVerificationDescriptor(ControlElement, visible, index, fileName);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            RadAsyncUpload upload = ControlElement.As<RadAsyncUpload>();

            if (upload.InlineProgressEnabled)
            {
                // The index points at the last uploaded file and falls back to 0 rather than -1
                // when nothing is uploaded: 3 uploaded files give index 2, and 0 files give index
                // 0.
                if (upload.UploadedFilesCount == 0)
                {
                    index = 0;
                }
                else
                {
                    index = upload.UploadedFilesCount - 1;
                }

                fileName = upload.NameOfTheFileWithIndex(index);
                visible = upload.InlineProgressShownForFile(index);
                return true;
            }

            // A control without inline progress gets no task.
            return false;
        }
    }
}
