/*
 * Records and replays deleting one file entry from a RadUpload. The action targets a raduploaditem
 * element and keeps the file name it was recorded with. Execute casts the target to RadUploadItem
 * and calls Delete on it. The file name feeds only the step's description and its property grid
 * entry; Execute does not use it to choose the item.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Upload
{
    using System;
    using System.Drawing.Design;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Windows.Forms;

    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.WebAii;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Telerik.WebAii.Design.Translators.Xaml.Properties;
    using Telerik.WebAii.Controls.Xaml;

    [DataContract(Name = "RadUploadItemDeleteAction")]
    [Serializable]
    public class UploadItemDeleteAction : RadControlActionDescriptor
    {
        private string fileName;

        public UploadItemDeleteAction()
        {
        }

        /// <summary>
        /// Binds the action to the raduploaditem tag, the RadUploadItem type and the recorded
        /// element, and stores the file name shown to the user.
        /// </summary>
        public UploadItemDeleteAction(FrameworkElement target, string fileName)
            : base(WebAii.Controls.Xaml.xamlTag.raduploaditem.ToString(), typeof(RadUploadItem), target)
        {
            this.fileName = fileName;
        }

        #region Properties in Row Execute

        /// <summary>
        /// ReadOnly(true) shows the file name as read-only in a property grid, though the setter
        /// can still be called from code.
        /// </summary>
        [DataMember(Name = "FileName")]
        [Category("Execution")]
        [Description("The file name value.")]
        [ReadOnly(true)]
        public string FileName
        {
            get { return fileName; }
            set
            {
                fileName = value;
            }
        }
        #endregion


        protected override string Description
        {
            get
            {
                // For example, FileName "a.txt" gives "delete file 'a.txt' action.".
                return string.Format("delete file '{0}' action.",FileName);
            }
        }

        public override void Execute(IApplication appHost)
        {
            RadUploadItem item = ControlElement.CastAs<RadUploadItem>();
            // Deletes whichever item the target element resolves to, regardless of the stored file
            // name.
            item.Delete();
        }
        public override void ToCode()
        {
            // The emitted call names Delete, the same method that Execute invokes on the item.
            ToCodeTargetInvokeMethod("Delete");
        }
    }
}
