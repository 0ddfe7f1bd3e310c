/*
 * Records uploading a file from disk through one file input of an async upload control. The
 * translator sets only the index, and FileUploadPath is filled in later as an editable,
 * data-driven property. Execute passes the index and path to Upload. ToCode writes the description
 * comment and then an Upload call with the same two values.
 */
#region

using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using HtmlControl = Telerik.WebAii.Design.Translators.Html.Common.RadControlAction;

#endregion

namespace Telerik.WebAii.Design.Translators.Html.AsyncUpload
{
    /// <summary>
    /// Action that uploads a file from disk through a file input of an async upload control.
    /// </summary>
    [Serializable]
    [DataContract(Name = "AsyncUploadUploadFileAction", 
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadUpload")]
    public class AsyncUploadUploadFileAction : HtmlControl 
    {
        #region Fields

        private int fileIndex;
        private string fileUploadPath;

        #endregion

        #region Ctor

        /// <summary>
        /// Sets the index and key mapping only. FileUploadPath stays null until it is set.
        /// </summary>
        public AsyncUploadUploadFileAction(Element upload, int index)
            : base(upload)
        {
            this.fileIndex = index;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadAsyncUpload));
        }

        public AsyncUploadUploadFileAction()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// ReadOnly(true) keeps the index fixed in the property editor, while the path marked
        /// PrimaryProperty stays editable.
        /// </summary>
        [ReadOnly(true)]
        [DataDriven]
        [Category("Behavior"), Description("The index of the file input.")]
        [DataMember(Name = "FileIndex")]
        public int FileIndex
        {
            get
            {
                return this.fileIndex;
            }
            set
            {
                this.fileIndex = value;
                OnPropertyChanged("FileIndex");
            }
        }

        [Category("Upload"), Description("The file upload path on disk")]
        [PrimaryProperty]
        [DataDriven]
        [DataMember(Name = "FileUploadPath")]
        public string FileUploadPath 
        {
            get 
            { 
                return this.fileUploadPath; 
            }
            set 
            { 
                this.fileUploadPath = value;
                OnPropertyChanged("FileUploadPath");
            }
        }

        #endregion
        protected override string Description
        {
            get 
            { 
                // Example: index 0 gives "upload file 0"; the path is not part of the text.
                return string.Format("upload file {0}", FileIndex); 
            }
        }

        public override void Execute(Browser browser)
        {
            RadAsyncUpload rAsyncUpload = ControlElement.As<RadAsyncUpload>();
            // The path is passed as stored, including when it was never set.
            rAsyncUpload.Upload(FileIndex, FileUploadPath);
        }

        public override void ToCode()
        {
            base.ToCode();
            InvokeMethod(this.ControlName, typeof(RadAsyncUpload), true, "Upload", this.FileIndex, this.FileUploadPath);
        }
    }
}
