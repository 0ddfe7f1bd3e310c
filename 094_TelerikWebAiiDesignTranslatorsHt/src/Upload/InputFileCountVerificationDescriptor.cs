using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Microsoft.CSharp;
using Telerik.WebAii.Controls.Html;
using System.CodeDom;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Upload
{
    /// <summary>
    /// Represents the verification for the file count.
    /// </summary>
    [DataContract(Name="InputFileCountVerification", 
        Namespace="http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadUpload")]
    [Sentence("Upload File Count",
        "Verify {InputCountType}{CompareType}{Count}")]
    [Serializable]
    public class InputFileCountVerificationDescriptor : NumberComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Which count is checked and the expected value; together they fill the sentence given in
        /// the Sentence attribute.
        /// </summary>
        private UploadInputFileCountType type;
        private int count;
        
        /// <summary>
        /// Needed so search engine can find the verification if present in the recording.
        /// </summary>
        public InputFileCountVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadUpload));
        }
        
        /// <summary>
        /// Creates an instance of <see cref="InputFileCountVerificationDescriptor"/>.
        /// </summary>
        /// <param name="upload">RadUpload element to operate on.</param>
        /// <param name="type">Type of input file count - rendered, initial, max.</param>
        /// <param name="count">Expected count value.</param>
        public InputFileCountVerificationDescriptor(Element upload, UploadInputFileCountType type, int count) : base(upload)
        {
            this.type = type;
            this.count = count;

            TargetsCustomControlTypes.Add(ControlName, typeof(RadUpload));
        }

        /// <summary>
        /// Type of input file count.
        /// </summary>
        [DataDriven]
        [Category("Behavior")]
        [DataMember]
        [SentenceParam("input file type?", IsExtractedValue = true)]
        [Description("The input file count type.")]
        public UploadInputFileCountType InputCountType
        {
            get { return type; }
            set 
            {
                type = value;
                OnPropertyChanged("InputCountType");
            }
        }

        /// <summary>
        /// Number of file inputs.
        /// </summary>
        [DataMember]
        [DataDriven]
        [Category("Behavior")]
        [Description("The input file count.")]
        [SentenceParam("count?", IsExtractedValue = true)]
        public int Count
        {
            get { return count; }
            set
            {
                count = value;
                OnPropertyChanged("Count");
            }
        }        

        /// <summary>
        /// Returns the description of the verification.
        /// </summary>
        protected override string Description
        {
            get 
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("'{0}' input file count", InputCountType);
                }
                return string.Format("'{0}' input file count '{1}' '{2}'.", InputCountType, CompareType, count);
            }
        }

        /// <summary>
        /// Returns the verification failure message.
        /// </summary>
        protected override string FailureMessage
        {
            get { return string.Format("{0}: '{1}' input file count '{2}' verification failed", "RadUpload", InputCountType, CompareType); }
        }

        /// <summary>
        /// Extracts the input file count from the RadUpload.
        /// </summary>
        /// <param name="targetHost">A reference to the Automation host.</param>
        /// <param name="dataStore">Data store to put extracted data into.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadUpload upload = ControlElement.As<RadUpload>();
           
            int count = 0;
            // An InputCountType outside these three cases leaves count at 0, which is then stored
            // and compared like any real count.
            switch(InputCountType)
            {
                case UploadInputFileCountType.Initial:
                    count = upload.InitialFileInputCount;
                    break;
                case UploadInputFileCountType.Current:
                    count = upload.InputFiles.Count;
                    break;
                case UploadInputFileCountType.Max:
                    count = upload.MaxFileCount;
                    break;
            }
            
            // Stored under "Count"; Verify reads the same key.
            dataStore.Add("Count", count);
        }

        /// <summary>
        /// Override of the abstract method that performs the verification.
        /// </summary>
        /// <param name="dataStore">Data store that holds the extracted data this verification uses.</param>
        /// <returns><see cref="VerificationResult"/></returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int actualCount = dataStore.GetValue<int>("Count");
            // The expected value is read through BindData under the same "Count" name as the
            // property.
            int expectedCount = BindData<int>("Count");

            return new VerificationResult(
                ArtOfTest.Common.CompareUtils.NumberCompare(actualCount, expectedCount, this.CompareType),
                FailureMessage);
        }

        public override void ToCode()
        {
            // Maps InputCountType to the RadUpload member read in ExtractData. The two switches
            // must stay in step so that generated code checks the same value as replay does. An
            // unknown type leaves the path empty.
            string innerPath = string.Empty;
            switch (InputCountType)
            {
                case UploadInputFileCountType.Initial:
                    innerPath = "InitialFileInputCount";
                    break;
                case UploadInputFileCountType.Current:
                    innerPath = "InputFiles.Count";
                    break;
                case UploadInputFileCountType.Max:
                    innerPath = "MaxFileCount";
                    break;
            }

            ToCode(typeof(RadUpload),
                innerPath,
                "Count",
                true);
        }

        /// <summary>
        /// Returns an array of quick tasks specified by the user.
        /// </summary>
        /// <returns>An array of quick tasks available for this action.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] 
                {
                    new InitialFileCountQuickTask(),
                    new InputFileCountQuickTask(),
                    new MaxFileCountQuickTask()
                };
        }

        /// <summary>
        /// Gets the extended editor info for this QTF.
        /// </summary>
        /// <param name="valueStore">The value store that is holding the variables this QTF requires.</param>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            var upload = ControlElement.As<RadUpload>();
            // Live values in the order Initial, Current, Max, the same order as the cases in
            // ExtractData.
            var counts = new List<int>();
            counts.Add(upload.InitialFileInputCount);
            counts.Add(upload.InputFiles.Count);
            counts.Add(upload.MaxFileCount);
            valueStore.Add("NodeCount", counts);
        }

        /// <summary>
        /// Called when a parameter value has changed. This is so the 'qftStore' can be updated with the live/extended data for this new setting.
        /// </summary>
        /// <param name="param">The param whose value has just changed.</param>
        /// <param name="context">A reference to the sentence these params belong to.</param>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // Runs only for a sentence with a live descriptor; otherwise nothing is updated.
            if (context.HasLiveDescriptor)
            {
                var upload = ControlElement.As<RadUpload>();
                int count = 0;
                // Only a change of InputCountType refreshes values; edits to other params leave
                // the sentence as it is.
                if (param.Property.Name == "InputCountType")
                {
                    // Matches on the enum member names as text, so renaming a member of
                    // UploadInputFileCountType makes that case fall through and sets Count to 0.
                    switch (param.Value.ToString())
                    {
                        case "Initial":
                            count = upload.InitialFileInputCount;
                            break;
                        case "Current":
                            count = upload.InputFiles.Count;
                            break;
                        case "Max":
                            count = upload.MaxFileCount;
                            break;
                    }
                    // Count is reset to the live value for the newly chosen type, and CompareType
                    // is written back with this descriptor's current value.
                    context.Params["Count"].Value = count;
                    context.Params["CompareType"].Value = CompareType;
                }
            }
        }

        /// <summary>
        /// Called when the sentence is loaded and the extended editor is available for operation.
        /// </summary>
        /// <param name="context">A reference to this sentence.</param>
        public void OnSentenceLoad(Sentence context)
        {
        }
    }
}
