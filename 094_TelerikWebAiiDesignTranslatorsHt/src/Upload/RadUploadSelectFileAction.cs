using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using System.CodeDom;
using Microsoft.CSharp;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Upload
{
    /// <summary>
    /// Action verification of RadUpload
    /// </summary>
    [DataContract(Name="RadUploadSelectFileAction",
        Namespace="http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadUpload")]
    [Serializable]
    public class RadUploadSelectFileAction : RadControlAction
    {
        /// <summary>
        /// Index of the file input within the upload, taken by the translator from the position of
        /// the input's grandparent among its siblings.
        /// </summary>
        private int fileIndex;

        /// <summary>
        /// Targets the specific RadUpload and index
        /// </summary>
        /// <param name="upload">Reference to RadUpload element</param>
        /// <param name="index">File index</param>
        public RadUploadSelectFileAction(Element upload, int index) : base(upload) 
        {
            fileIndex = index;

            // Only this constructor registers RadUpload for ControlName; the serialization
            // constructor does not.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadUpload));
        }
        
        /// <summary>
        /// Default constructor needed for serialization
        /// </summary>
        public RadUploadSelectFileAction()
        {
        }

        /// <summary>
        /// The index of the file input: available for vizualization only
        /// </summary>
        [Category("Behavior")]
        [Description("The index of the file input: available for vizualization only")]
        [DataMember(Name="FileIndex")]
        [DataDriven]
        public int FileIndex
        {
            get { return fileIndex; }
            set 
            { 
                fileIndex = value;
                OnPropertyChanged("FileIndex");
            }
        }
        
        /// <summary>
        /// Returns text
        /// </summary>
        protected override string Description
        {
            get { return string.Format("input file {0} select", FileIndex); }
        }

        /// <summary>
        /// Calls <see cref="RadUpload.FileSelect"/>.
        /// </summary>
        /// <param name="browser">Browser used to execute this action.</param>
        public override void Execute(Browser browser)
        {
            var upload = ControlElement.As<RadUpload>();

            // FileIndex is passed through unchanged, so editing the property retargets the step to
            // another file input.
            upload.FileSelect(FileIndex);
        }

        public override void ToCode()
        {
            base.ToCode();

            // The emitted call mirrors Execute: FileSelect with the same FileIndex.
            InvokeMethod(ControlName,
                typeof(RadUpload),
                true,
                "FileSelect",
                FileIndex);
        }
    }
}
