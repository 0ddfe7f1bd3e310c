using System;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;
using System.ComponentModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using System.Runtime.Serialization;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.OrgChart
{
    /// <summary>
    /// Verification to verify number of items in an OrgChart
    /// </summary>
    [Serializable]
    [DataContract(Name = "OrgChartItemsCountVerificationDescriptor")]
    public class OrgChartItemCountVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        #region Members

        /// <summary>
        /// The expected count, compared using the base class's CompareType.
        /// </summary>
        private int count;

        #endregion //Members

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public OrgChartItemCountVerificationDescriptor()
        {
            // Just to make sure the control type is correctly set always
            TargetsCustomControlTypes.Add(ControlName, typeof(RadOrgChart));
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public OrgChartItemCountVerificationDescriptor(Element list, int count)
            : base(list)
        {
            // count is a recorded snapshot. The base constructor keeps the chart element, and the
            // count is read from it again at run time.
            this.count = count;

            // Just to make sure the control type is correctly set always
            TargetsCustomControlTypes.Add(ControlName, typeof(RadOrgChart));
        }

        #endregion //Constructors

        #region Public Properties

        /// <summary>
        /// The OrgChart item count.
        /// </summary>
        [SentenceParam("Item count?", IsExtractedValue = true)]
        [Description("The OrgChart item count.")]
        [Category("Behavior")]
        [DataDriven]
        [DataMember(Name = "ItemCount")]
        public int ItemCount
        {
            get
            {
                return count;
            }
            set
            {
                count = value;
                this.OnPropertyChanged("ItemCount");
            }
        }

        #endregion //Public Properties

        #region Protected Overrides

        /// <summary>
        /// A quick task shows "item count". A full step shows the comparison and the expected
        /// number.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("item count");
                }
                else
                {
                    // Example: CompareType Equal and 5 give "item count 'Equal' '5'.".
                    return string.Format("item count '{0}' '{1}'.",
                        this.CompareType, this.ItemCount);
                }
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("{0}: item count '{1}' verification failed", "RadOrgChart", this.CompareType); }
        }

        /// <summary>
        /// This is the function that verification/actions need to implement to extract data
        /// from the controls.
        /// </summary>
        /// <param name="targetHost"></param>
        /// <param name="dataStore"></param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Items.Count is read live on each run. An empty chart gives 0, which is compared like
            // any other value.
            RadOrgChart orgChart = ControlElement.As<RadOrgChart>();

            // Always use the same data names in order to access the extracted data in the
            // verify function.
            dataStore.Add("ItemCount", orgChart.Items.Count);
        }

        /// <summary>
        /// This function should perform any verification using the extracted data. It will be run
        /// during an automated execution run in order to verify automatically the desired results.
        /// </summary>
        /// <param name="dataStore"></param>
        /// <returns></returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Retrieve the extracted item count
            int actual = dataStore.GetValue<int>("ItemCount");
            // Data-driven runs can replace the expected count through the ItemCount binding.
            int expected = this.BindData<int>("ItemCount");
            return GenerateVerificationResult(actual, expected);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new OrgChartItemCountQuickTask() };
        }

        public override void ToCode()
        {
            // Generated code compares RadOrgChart.Items.Count with ItemCount. The trailing true
            // flag is passed on to the base ToCode.
            ToCode(typeof(RadOrgChart), "Items.Count", "ItemCount", true);
        }

        #endregion
    }
}
