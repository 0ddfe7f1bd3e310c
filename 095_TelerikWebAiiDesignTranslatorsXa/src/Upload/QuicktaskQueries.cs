/*
 * Provides quick tasks for RadUpload and RadUploadItem. Each Initialize reads one value from the
 * target element, passes it with the control key to the base Initialize, and reports whether the
 * task applies. GetTask then wraps ControlElement and Value in the matching verification
 * descriptor, using a key that the descriptor's switch handles. Item tasks use "raduploaditem"
 * with UploadItem descriptors, and control tasks use "radupload" with Upload descriptors. Two item
 * tasks also keep the file name to label the sentence.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.Upload
{
    public class ItemFileSizeQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Set in Initialize so the description can name the item; it stays null until Initialize
        /// runs.
        /// </summary>
        string fileName;

        protected override string PropertyDescription
        {
            // For a file named report.pdf this reads 'report.pdf' file size.
            get { return string.Format("'{0}' file size", fileName); }
        }

        public override AutomationDescriptor GetTask()
        {
            // "FileSize" must match a case in
            // UploadItemStringPropertyVerification.GetValueByProperty.
            return new UploadItemStringPropertyVerification(ControlElement, Value, "FileSize", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement targetElement = (FrameworkElement)currentElement;

            RadUploadItem item = targetElement.CastAs<RadUploadItem>();

            fileName = item.FileName;
            // The size is the string the item exposes, so the check compares text, not a number.
            string fileSize = item.FileSize;

            // The item key and the string size are handed to the base Initialize as this task's
            // value.
            Initialize("raduploaditem", targetElement, fileSize);

            return true;
        }
    }


    public class TotalSizeTextQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "total size text"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "TotalSizeText" is resolved by the switch in UploadStringPropertyVerification.
            return new UploadStringPropertyVerification(ControlElement, Value, "TotalSizeText", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement targetElement = (FrameworkElement)currentElement;

            RadUpload upload = targetElement.CastAs<RadUpload>();

            // The text read now is passed on as the task's value.
            string totalSizeText = upload.TotalSizeText;

            Initialize("radupload", targetElement, totalSizeText);

            return true;
        }
    }

    public class TotalPercentTextQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "total percent text"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "TotalPercentText" must match a case in UploadStringPropertyVerification.
            return new UploadStringPropertyVerification(ControlElement, Value, "TotalPercentText", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement targetElement = (FrameworkElement)currentElement;

            RadUpload upload = targetElement.CastAs<RadUpload>();

            string totalPercentText = upload.TotalPercentText;

            Initialize("radupload", targetElement, totalPercentText);

            return true;
        }
    }

    public class TotalTextQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "total text"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "TotalText" matches a case in UploadStringPropertyVerification.
            return new UploadStringPropertyVerification(ControlElement, Value, "TotalText", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement targetElement = (FrameworkElement)currentElement;

            RadUpload upload = targetElement.CastAs<RadUpload>();

            string totalText = upload.TotalText;

            Initialize("radupload", targetElement, totalText);

            return true;
        }
    }

    public class ProgressCaptionTextQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "progress caption text"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "ProgressCaptionText" matches a case in UploadStringPropertyVerification.
            return new UploadStringPropertyVerification(ControlElement, Value, "ProgressCaptionText", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement targetElement = (FrameworkElement)currentElement;

            RadUpload upload = targetElement.CastAs<RadUpload>();

            string progressCaptionText = upload.ProgressCaptionText;

            Initialize("radupload", targetElement, progressCaptionText);

            return true;
        }
    }

    public class ItemCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "item count"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // The key "Items.Count" and the phrase "item count" match the mapping in
            // UploadIntegerPropertyVerification.
            return new UploadIntegerPropertyVerification(ControlElement, Value, "Items.Count", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement targetElement = (FrameworkElement)currentElement;

            RadUpload upload = targetElement.CastAs<RadUpload>();

            int uploadCount = upload.Items.Count;

            // With zero items the task declines by returning false before the base Initialize
            // runs, so no value is stored. A count such as 4 is passed on as the value to check.
            if (uploadCount == 0)
            {
                return false;
            }

            Initialize("radupload", targetElement, uploadCount);

            return true;
        }
    }

    public class ItemIndexQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Set in Initialize so the index description can name the file.
        /// </summary>
        string fileName;
        protected override string PropertyDescription
        {
            get { return string.Format("'{0}' item index", fileName); }
        }

        public override AutomationDescriptor GetTask()
        {
            // "ItemIndex" is the only key that UploadItemIntegerPropertyVerification handles.
            return new UploadItemIntegerPropertyVerification(ControlElement, Value, "ItemIndex", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement targetElement = (FrameworkElement)currentElement;

            RadUploadItem item = targetElement.CastAs<RadUploadItem>();


            fileName = item.FileName;
            // The item's current index is passed on as the value.
            int itemIndex = item.ItemIndex;

            Initialize("raduploaditem", targetElement, itemIndex);

            return true;
        }
    }

    public class ItemFileNameQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            // This phrase does not name the file, because the file name itself is the value being
            // checked.
            get { return "file name"; }
        }

        public override AutomationDescriptor GetTask()
        {
            // "FileName" matches a case in UploadItemStringPropertyVerification.
            return new UploadItemStringPropertyVerification(ControlElement, Value, "FileName", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement targetElement = (FrameworkElement)currentElement;

            RadUploadItem item = targetElement.CastAs<RadUploadItem>();

            string fileName = item.FileName;

            Initialize("raduploaditem", targetElement, fileName);

            return true;
        }
    }

 }
