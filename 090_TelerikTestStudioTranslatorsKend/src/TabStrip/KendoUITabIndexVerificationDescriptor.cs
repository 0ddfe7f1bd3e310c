/*
 * Verifies a Kendo tab's index within its tab strip by using a number comparison. ExtractData
 * stores the tab's current TabIndex under the key "TabIndex". Verify reads that value back and
 * compares it with the expected index obtained through BindData under the same property name, so
 * the data store key and the DataDriven property name must match. The tab title serves only as a
 * read-only label in descriptions.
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
    [DataContract(Name = "KendoUITabIndexVerificationDescriptor")]
    [Serializable]
    public class KendoUITabIndexVerificationDescriptor : KendoUINumberComparerVerificationDescriptor
    {
        /// <summary>
        /// This is the expected index. It starts as the value captured at recording time and can be
        /// changed through TabIndex.
        /// </summary>
        int index;
        string title;

        public KendoUITabIndexVerificationDescriptor()
        { }

        /// <summary>
        /// The recording constructor stores the captured index and title, then registers KendoTab
        /// so that ControlElement.As&lt;KendoTab&gt;() in ExtractData resolves to the tab control.
        /// </summary>
        public KendoUITabIndexVerificationDescriptor(Element kendoTab,int index,string title)
            : base(kendoTab)
        {

            this.index = index;
            this.title = title;
            TargetsCustomControlTypes.Add(ControlName, typeof(Telerik.TestingFramework.Controls.KendoUI.KendoTab));
        }


        /// <summary>
        /// The title is marked ReadOnly, so it is shown as a label rather than edited in the
        /// property grid, even though it has a setter.
        /// </summary>
        [Category("Behavior")]
        [ReadOnly(true)]
        [DataDriven]
        [DataMember(Name = "TabTitle")]
        [Description("Get or set the text of the tab.")]
        public string TabTitle
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
                OnPropertyChanged("TabTitle");
            }
        }


        /// <summary>
        /// The DataDriven attribute and the name "TabIndex" are what Verify passes to
        /// BindData&lt;int&gt; to get the expected value.
        /// </summary>
        [Category("Behavior")]
        [DataDriven]
        [Description("Get or set the tab Index of the TabStrip.")]
        [DataMember(Name = "TabIndex")]
        public int TabIndex
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
                OnPropertyChanged("TabIndex");
            }
        }

        protected override string Description
        {
            get
            {
                // Extraction steps describe only the value being read, for example "'Home' index".
                // Verification steps add the comparison type and the expected index.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("'{0}' index", TabTitle);
                }
                return string.Format("'{0}'index '{1}'  '{2}' ", TabTitle, this.CompareType,TabIndex);
            }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            Telerik.TestingFramework.Controls.KendoUI.KendoTab ctrl =
                  this.ControlElement.As<Telerik.TestingFramework.Controls.KendoUI.KendoTab>();

            // The index is read from the live tab at execution time, not from the recorded field.
            int value = ctrl.TabIndex;

            dataStore.Add("TabIndex",value);
        }

        protected override string FailureMessage
        {
            get
            {
                return "Tab index verification failed";
            }
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new Telerik.TestStudio.Translators.KendoUI.Common.KendoUIQuickTask[] { new TabIndexQuickTask() };
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int actualValue = dataStore.GetValue<int>("TabIndex");

            // The expected value is obtained through BindData rather than from the index field
            // directly, so a data-driven value bound to TabIndex takes part in the check.
            int expectedValue = this.BindData<int>("TabIndex");

           return this.GenerateVerificationResult(actualValue, expectedValue);
        }

        public override void ToCode()
        {
            // The tab's TabIndex member is paired with the "TabIndex" property name for code
            // generation.
            ToCode(typeof(Telerik.TestingFramework.Controls.KendoUI.KendoTab), "TabIndex", "TabIndex");
        }

    }
}
