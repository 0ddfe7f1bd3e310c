/*
 * Verifies whether an uploaded file, chosen by its index, was uploaded successfully or not,
 * depending on IsOrIsNot. ExtractData asks the control for the success flag of file Index and
 * stores it under "UploadSuccess". Verify reads that flag back and compares it with the expected
 * state through GenerateVerificationResult. FileName appears only in the description; the index
 * alone selects the file at run time and in generated code. ToCode emits a call to
 * FileWithIndexUploadedSuccessfully with the index as its argument.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.AsyncUpload
{
    [DataContract(Name = "UploadSuccessVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
    [Serializable]
    public class UploadSuccessVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private int index;
        private string fileName;


        public UploadSuccessVerificationDescriptor(Element upload, bool value, int fileIndex, string name) : base(upload)
        {
            // The recorded boolean becomes the expectation: true expects a successful upload,
            // false expects an unsuccessful one.
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadAsyncUpload));
            index = fileIndex;
            fileName = name;
        }

        /// <summary>
        /// Unlike the other constructor, this one does not set IsOrIsNot, the index or the file
        /// name, and does not register the control type itself.
        /// </summary>
        public UploadSuccessVerificationDescriptor()
        {
        }

        [DataMember(Name = "Index")]
        [Category("Behavior")]
        [DataDriven]
        [Description("Uploaded file index.")]
        public int Index
        {
            // ExtractData and ToCode read this property directly, so whatever it holds decides
            // which file is checked.
            get { return index; }
            set
            {
                index = value;
                OnPropertyChanged("Index");
            }
        }

        [DataMember(Name = "FileName")]
        [Category("Behavior")]
        [DataDriven]
        [Description("Uploaded file name.")]
        public string FileName
        {
            get { return fileName; }
            set
            {
                fileName = value;
                OnPropertyChanged("FileName");
            }
        }

        #region Overrides

        protected override string Description
        {
            get
            {
                // Extraction steps show a fixed short description instead of the file sentence.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "visibility";
                }

                return string.Format("file {0} ({1}) {2} successfully uploaded", Index, FileName,
                                     IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get { return "Async upload success verification failed"; }
        }


        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] {new UploadSuccessQuickTask()};
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadAsyncUpload upload = ControlElement.As<RadAsyncUpload>();
            // This key must match the one Verify reads.
            dataStore.Add("UploadSuccess", upload.FileWithIndexUploadedSuccessfully(Index));
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Is means a true flag is expected and IsNot means a false flag is expected.
            bool value = IsOrIsNot == SimpleBooleanLogic.Is;
            bool actual = dataStore.GetValue<bool>("UploadSuccess");
            return GenerateVerificationResult(actual, value);
        }


        public override void ToCode()
        {
            // The index is written into the generated code as a literal, so Index 2 produces the
            // argument 2. Changing the property later needs the code generated again.
            CodeSnippetExpression code = new CodeSnippetExpression(Index.ToString());
            base.ToCodeBoolMethod(typeof(RadAsyncUpload), "FileWithIndexUploadedSuccessfully", new CodeExpression[] {code});
        }
        #endregion
    }
}
