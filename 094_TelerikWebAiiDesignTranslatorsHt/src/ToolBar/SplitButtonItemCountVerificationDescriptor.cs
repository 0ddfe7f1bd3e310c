using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.ToolBar
{
    /// <summary>
    /// Descriptor for validating the ToolBar split button items count.
    /// </summary>
    [DataContract(Name = "SplitButtonItemsCountVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadToolBar")]
    [Serializable]
    public class SplitButtonItemCountVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        /// <summary>
        /// count is the expected number of buttons in the split button.
        /// </summary>
        int count;

        /// <summary>
        /// Ctor used for deserialization.
        /// </summary>
        public SplitButtonItemCountVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadToolBarItem));
        }

        /// <summary>
        /// Constructor. Initialize a new instance of the SplitButtonItemCountVerificationDescriptor class.
        /// </summary>
        /// <param name="toolBarElement">Represent the target ToolBar element.</param>
        /// <param name="count">Represent the number of button inside the split button.</param>
        public SplitButtonItemCountVerificationDescriptor(Element toolBarElement, int count)
            : base("RadToolBarSplitButton", toolBarElement)
        {
            this.count = count;
            // The element constructor registers RadToolBarSplitButton as the target type.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadToolBarSplitButton));
        }

        /// <summary>
        /// Get or set the ToolBar split button item count to validate.
        /// </summary>
        [Category("Behavior")]
        [Description("Get or set the ToolBar split button item count to validate.")]
        [DataMember(Name = "ButtonCount")]
        [SentenceParam("count", IsExtractedValue = true)]
        public int ButtonCount
        {
            get
            {
                return count;
            }
            set
            {
                count = value;
                OnPropertyChanged("ButtonCount");
            }
        }

        /// <summary>
        /// Get the description of the current step.
        /// </summary>
        protected override string Description
        {
            get
            {
                // Extraction steps show only "button count". Other step types add the comparison
                // and the expected count, e.g. "button count '...' '3'."
                if (StepType == AutomationDescriptorType.Extraction)
                    return "button count";
                else
                    return String.Format("button count '{0}' '{1}'.", CompareType, ButtonCount);
            }
        }

        /// <summary>
        /// Get the failure message for this verification set.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                return String.Format("{0}: item count '{1}' verification failed", "RadToolBarSplitButton", CompareType);
            }
        }

        /// <summary>
        /// Query the data source for descriptor data
        /// </summary>
        /// <param name="targetHost">A reference to the host of the specific Investigator. 
        ///  If the Investigator is a C# Execution, then targetHost.Channel can be used to communicate with the AUT host and 
        ///  targetHost.Playback for playback operations.</param>
        /// <param name="dataStore">The store to add the extracted data to.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // ButtonCount is read from the live split button, and its key must match the one
            // Verify reads.
            int extractedValue = ControlElement.As<RadToolBarSplitButton>().ButtonCount;
            dataStore.Add("ButtonCount", extractedValue);
        }

        /// <summary>
        /// Verification function.
        /// </summary>
        /// <param name="dataStore">Datastore that contains all the extracted data by this investigator.</param>
        /// <returns> Returns the results of the verification.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int extractedValue = dataStore.GetValue<int>("ButtonCount");
            // The expected value goes through BindData under ButtonCount, so a bound data source
            // can replace the recorded count.
            int expectedValue = this.BindData<int>("ButtonCount");

            return GenerateVerificationResult(extractedValue, expectedValue);
        }

        /// <summary>
        /// Generate model code for this descriptor. Called on code generation.
        /// Override this if the verification set can generate a code equivalent.
        /// </summary>
        public override void ToCode()
        {
            // Generated code checks the same ButtonCount property that ExtractData reads.
            ToCode(typeof(RadToolBarSplitButton), "ButtonCount");
        }

        /// <summary>
        /// Add any QuickTasks to this descriptor. 
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { 
                new SplitButtonItemCountQuickTask() 
            };
        }
    }
}
