using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Microsoft.CSharp;
using System.CodeDom;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Upload
{
    /// <summary>
    /// Action verification of RadUpload
    /// </summary>
    [DataContract(Name="RadUploadSetTextAction", 
        Namespace="http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadUpload")]
    [Serializable]
    public class RadUploadSetTextAction : RadControlAction
    {
        /// <summary>
        /// These fields back the FileIndex and Text data members. Saved recordings identify them by
        /// the DataContract and DataMember names, so those names must stay unchanged even if the C#
        /// names change.
        /// </summary>
        private int fileIndex;
        private string text;

        /// <summary>
        /// Targets the specific RadUpload and index
        /// </summary>
        /// <param name="upload">Reference to RadUpload element</param>
        /// <param name="index">File index</param>
        /// <param name="text">Text to set</param>
        public RadUploadSetTextAction(Element upload, int index, string text) : base(upload) 
        {
            fileIndex = index;
            this.text = text;

            // Only this constructor registers RadUpload for ControlName; the serialization
            // constructor leaves TargetsCustomControlTypes untouched.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadUpload));
        }

        /// <summary>
        /// Default constructor needed for serialization
        /// </summary>
        public RadUploadSetTextAction()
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
        /// Text to set in the file input.
        /// </summary>
        [Category("Behavior")]
        [Description("Text in the file input")]
        [DataMember(Name="Text")]
        [DataDriven]
        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                OnPropertyChanged("Text");
            }
        }
                
        /// <summary>
        /// Returns text
        /// </summary>
        protected override string Description
        {
            get { return string.Format("input file {0} set text '{1}'", FileIndex, text); }
        }

        /// <summary>
        /// Calls <see cref="RadUpload.SetText"/>.
        /// </summary>
        /// <param name="browser">Browser used to execute this action.</param>
        public override void Execute(Browser browser)
        {
            var upload = ControlElement.As<RadUpload>();

            // FileIndex is passed straight to SetText, so editing the property changes which file
            // input receives the text.
            upload.SetText(FileIndex, Text);
        }

        public override void ToCode()
        {
            // The base output comes first; the emitted SetText call carries the same FileIndex and
            // Text as Execute, so generated code replays the same step.
            base.ToCode();

            InvokeMethod(ControlName,
                typeof(RadUpload),
                true,
                "SetText",
                FileIndex,
                Text);
        }
    }
}
