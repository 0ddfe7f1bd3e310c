/*
 * Verifies how many tabs a Kendo tab strip contains by using a number comparison. ExtractData
 * counts the strip's tabs at execution time and stores the result under "TabCount". Verify
 * compares that result with the expected count obtained through BindData under the same property
 * name. The recording constructor supplies the initial expected count and registers KendoTabStrip
 * as the control type.
 */
using System;
using ArtOfTest.WebAii.ObjectModel;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.TestStudio.Translators.KendoUI.Common;
using ArtOfTest.Common;


namespace Telerik.TestStudio.Translators.KendoUI.TabStrip
{
    [DataContract(Name = "KendoUITabsCountVerificationDescriptor")]
    [Serializable]
    public class KendoUITabsCountVerificationDescriptor : KendoUINumberComparerVerificationDescriptor
    {
        /// <summary>
        /// This is the expected count. It stays 0 when the parameterless constructor is used, until
        /// TabCount is set.
        /// </summary>
        int count = 0;

        public KendoUITabsCountVerificationDescriptor()
        { }

        public KendoUITabsCountVerificationDescriptor(Element kendoTabStrip, int count)
            : base(kendoTabStrip)
        {

            this.count = count;
            // Registers KendoTabStrip, not KendoTab, because this check applies to the whole
            // strip.
            TargetsCustomControlTypes.Add(ControlName, typeof(Telerik.TestingFramework.Controls.KendoUI.KendoTabStrip));
        }

        /// <summary>
        /// The DataDriven attribute and the name "TabCount" are what Verify passes to
        /// BindData&lt;int&gt;, so this property is what a data-driven value replaces.
        /// </summary>
        [DataDriven]
        [DataMember(Name = "TabCount")]
        [Category("Behavior")]
        [Description("Get or set the tabs count of the TabStrip.")]
        public int TabCount
        {
            get
            {
                return count;
            }
            set
            {
                count=value;
                OnPropertyChanged("TabCount");
            }
        }

        protected override string Description
        {
            get
            {
                // Extraction steps are labelled "Tab Count". Verification steps add the comparison
                // type and the expected count.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "Tab Count";
                }
                return string.Format("Tabs count '{0}' '{1}'", this.CompareType, this.TabCount);
            }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            Telerik.TestingFramework.Controls.KendoUI.KendoTabStrip ctrl =
                  this.ControlElement.As<Telerik.TestingFramework.Controls.KendoUI.KendoTabStrip>();

            // Every entry in AllTabs is counted. For example, a strip with 4 tabs stores 4 under
            // "TabCount".
            int TabsCount = ctrl.AllTabs.Count;
            dataStore.Add("TabCount", TabsCount);
        }

        protected override string FailureMessage
        {
            get
            {
                return "Tabs count verification failed";
            }
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            // Offers TabsCountQuickTask as the quick task for this verification.
            return new Telerik.TestStudio.Translators.KendoUI.Common.KendoUIQuickTask[] { new TabsCountQuickTask() };
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int actualValue = dataStore.GetValue<int>("TabCount");

            // The expected count comes through BindData under the "TabCount" key, which matches
            // the store key that ExtractData uses.
            int expectedValue = this.BindData<int>("TabCount");

            return this.GenerateVerificationResult(actualValue, expectedValue);
        }

        public override void ToCode()
        {
            // Code generation reads the count through the AllTabs.Count member path on
            // KendoTabStrip, the same path ExtractData uses.
            ToCode(typeof(Telerik.TestingFramework.Controls.KendoUI.KendoTabStrip), "AllTabs.Count", "TabCount", true);
        }

    }
}
