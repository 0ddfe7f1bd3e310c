/*
 * Verification step that compares the number of panels in a Kendo panel bar with an expected
 * count, using the base class's number comparison. ExtractData counts AllPanels and stores the
 * result under "PanelCount". Verify reads that key back and compares it with the bound PanelCount.
 * ToCode emits the same AllPanels.Count comparison, and PanelCountQuickTask is the quick task
 * offered for it.
 */
using System;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Common;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.Common;

namespace Telerik.TestStudio.Translators.KendoUI.PanelBar
{
    [Serializable]
    [DataContract(Name = "KendoUIPanelCountVerificationDescriptor")]
    public class KendoUIPanelCountVerificationDescriptor : KendoUINumberComparerVerificationDescriptor
    {
        /// <summary>
        /// Expected number of panels, exposed as PanelCount.
        /// </summary>
        private int count;

        /// <summary>
        /// Leaves count at 0 and registers no control type until the properties are set.
        /// </summary>
        public KendoUIPanelCountVerificationDescriptor()
        {
        }

        public KendoUIPanelCountVerificationDescriptor(Element kendoPanelBar, int count)
            : base(kendoPanelBar)
        {
            this.count = count;
            // Maps the control name to KendoPanelBar so the element resolves as a panel bar.
            TargetsCustomControlTypes.Add(this.ControlName, typeof(KendoPanelBar));
        }

        [Category("Behavior")]
        [DataMember(Name = "PanelCount")]
        [DataDriven]
        [Description("Get or set the panels count of the PanelBar.")]
        public int PanelCount
        {
            get { return this.count; }
            set 
            {
                this.count = value;
                this.OnPropertyChanged("PanelCount");
            }
        }

        protected override string Description
        {
            get
            {
                // Extraction steps use a fixed label; otherwise the comparison type and count are
                // shown, for example with PanelCount 3.
                if (StepType == AutomationDescriptorType.Extraction)
                    return "Panel Count";
                else return string.Format("Panel count '{0}' '{1}'", this.CompareType, this.PanelCount);

            }
        }
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            KendoPanelBar panelBar = this.ControlElement.As<KendoPanelBar>();
            // The count is taken from the size of AllPanels at extraction time, so an empty bar
            // gives 0.
            int count = panelBar.AllPanels.Count;
            // "PanelCount" is the key Verify reads back.
            dataStore.Add("PanelCount", count);
        }

        protected override string FailureMessage
        {
            get { return "Panel count verification failed"; }
        }

        public override IQuickTask[]GetQuickTasks()
        {
            KendoUIQuickTask[] tasks = new KendoUIQuickTask[1];
            tasks[0] = new PanelCountQuickTask();
            return tasks;
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int actual = dataStore.GetValue<int>("PanelCount");             
            // BindData uses the property name, so a data-driven value can replace the stored
            // count.
            int expected = this.BindData<int>("PanelCount");     

            return base.GenerateVerificationResult(actual, expected);
        }

        public override void ToCode()
        {
            // Generated code reads AllPanels.Count and compares it with the PanelCount binding.
            base.ToCode(typeof(KendoPanelBar), "AllPanels.Count", "PanelCount", true);
        }

    }
}
