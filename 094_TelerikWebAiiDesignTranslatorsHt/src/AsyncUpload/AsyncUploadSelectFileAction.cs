/*
 * Records the selection of one file input of an async upload control by its index. Execute calls
 * FileSelect on the control element held by the base class. ToCode writes the description comment
 * and then a matching FileSelect call, so replay and generated code do the same thing.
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
    /// Action that selects a file input of an async upload control.
    /// </summary>
    [Serializable]
    [DataContract(Name = "AsyncUploadSelectFileAction", 
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadUpload")]
    public class AsyncUploadSelectFileAction : HtmlControl 
    {
        #region Fields

        private int fileIndex;

        #endregion

        #region Ctor

        public AsyncUploadSelectFileAction(Element upload, int index)
            : base(upload)
        {
            // Stores the element under the key derived from the namespace and maps that key to
            // RadAsyncUpload. Both Execute and ToCode rely on this key.
            this.fileIndex = index;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadAsyncUpload));
        }

        public AsyncUploadSelectFileAction()
        {
        }
        #endregion

        #region Properties

        [Category("Behavior"), Description("The index of the file input.")]
        [DataDriven]
        [DataMember(Name= "FileIndex")]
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

        #endregion
        protected override string Description
        {
            get 
            { 
                // Example: index 1 gives "input file 1 select".
                return string.Format("input file {0} select", FileIndex); 
            }
        }

        public override void Execute(Browser browser)
        {
            RadAsyncUpload rAsyncUpload = ControlElement.As<RadAsyncUpload>();
            rAsyncUpload.FileSelect(FileIndex);
        }

        public override void ToCode()
        {
            // The comment from the base call comes before the FileSelect call with the stored
            // index.
            base.ToCode();
            InvokeMethod(this.ControlName, typeof(RadAsyncUpload), true, "FileSelect", this.FileIndex);
        }
    }
}
