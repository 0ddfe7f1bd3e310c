/*
 * Verifies a RadAsyncUpload's initial file input count against an expected number, using the
 * comparison chosen in CompareType. At run time ExtractData stores the live count under the key
 * "Count". Verify then reads that value back and compares it with the bound expected value, so
 * ExtractData must fill the store before Verify reads it. ToCode emits the equivalent check
 * against the InitialFileInputCount property. GetQuickTasks points back to the quick task that
 * creates this descriptor.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.AsyncUpload
{
    [DataContract(Name = "AsyncUploadInputFileCountVerification", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadUpload")]
    [Serializable]
    public class InputFileCountVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        private int count;

        /// <summary>
        /// Both constructors register RadAsyncUpload under ControlName, so the target element is
        /// treated as that control type.
        /// </summary>
        public InputFileCountVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadAsyncUpload));
        }

        public InputFileCountVerificationDescriptor(Element upload, int count) : base(upload)
        {
            this.count = count;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadAsyncUpload));
        }


        [DataMember]
        [Category("Behavior")]
        [DataDriven]
        [Description("The input file count.")]
        [SentenceParam("count", IsExtractedValue = true)]
        public int Count
        {
            get { return count; }
            set
            {
                // Raising the change notification lets property views pick up an edited expected
                // count.
                count = value;
                OnPropertyChanged("Count");
            }
        }

        protected override string Description
        {
            get { return string.Format("initial input file count '{0}' '{1}'.", CompareType, count); }
        }

        protected override string FailureMessage
        {
            get { return string.Format("{0}: initial input file count '{1}' verification failed", "RadAsyncUpload", CompareType); }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadAsyncUpload upload = ControlElement.As<RadAsyncUpload>();

            // This key must match the one Verify reads, and it is the same name as the bound
            // property.
            dataStore.Add("Count", upload.InitialFileInputCount);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int actualCount = dataStore.GetValue<int>("Count");
            // The expected value goes through BindData, so a data-driven run can replace the
            // recorded Count with a bound value.
            int expectedCount = BindData<int>("Count");

            return new VerificationResult(CompareUtils.NumberCompare(actualCount, expectedCount, CompareType), this.FailureMessage);
        }

        public override void ToCode()
        {
            // The generated code reads InitialFileInputCount and compares it with the Count
            // property, mirroring ExtractData and Verify.
            base.ToCode(typeof(RadAsyncUpload), "InitialFileInputCount", "Count", false);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new InitialFileCountQuickTask() };
        }
    }
}
