/*
 * Verification step that compares a Kendo panel's index within its panel bar with an expected
 * number, using the base class's number comparison. The constructor stores the index to compare
 * and the panel title for display. ExtractData stores the live PanelIndex under "PanelIndex",
 * Verify compares it with the bound PanelIndex, and ToCode emits the same check.
 * PanelIndexQuickTask is the quick task offered for it.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.TestStudio.Translators.KendoUI.Common;

using ArtOfTest.Common.Design.Extensibility;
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
    [DataContract(Name = "KendoUIPanelIndexVerificationDescriptor")]
    public class KendoUIPanelIndexVerificationDescriptor : KendoUINumberComparerVerificationDescriptor
    {
        /// <summary>
        /// Expected index, exposed as PanelIndex.
        /// </summary>
        private int index;
        /// <summary>
        /// Panel title, shown in Description and not compared.
        /// </summary>
        private string title;

        /// <summary>
        /// Leaves index at 0 and title null and registers no control type.
        /// </summary>
        public KendoUIPanelIndexVerificationDescriptor()
        {
        }

        public KendoUIPanelIndexVerificationDescriptor(Element kendoPanel, int index, string title)
            : base(kendoPanel)
        {
            this.index = index;
            this.title = title;
            // Maps the control name to KendoPanel so the element resolves as a single panel.
            TargetsCustomControlTypes.Add(this.ControlName, typeof(KendoPanel));
        }

        [Category("Behavior")]
        [DataMember(Name = "PanelIndex")]
        [DataDriven]
        [Description("Get or set the tab Index of the PanelBar.")]
        public int PanelIndex
        {
            get
            {
                return this.index;
            }
            set
            {
                this.index = value;
                this.OnPropertyChanged("PanelIndex");
            }
        }

        [DataDriven]
        [ReadOnly(true)]
        [Category("Behavior")]
        [DataMember(Name = "PanelTitle")]
        [Description("Get or set the text of the tab.")]
        public string PanelTitle
        {
            get
            {
                return this.title;
            }
            set
            {
                this.title = value;
                this.OnPropertyChanged("PanelTitle");
            }
        }

        protected override string Description
        {
            get
            {
                // In extraction mode the label shows the expected index, for example "'2' index";
                // otherwise the title, comparison type and index are combined.
                if (StepType == AutomationDescriptorType.Extraction)
                    return string.Format("'{0}' index", this.PanelIndex);

                else return string.Format("'{0}'index '{1}'  '{2}' ", this.PanelTitle, this.CompareType, this.PanelIndex);
            }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            KendoPanel panel = this.ControlElement.As<KendoPanel>();
            // The actual index is read from the live panel when the step runs.
            int index = panel.PanelIndex;
            // "PanelIndex" is both the store key and the property name bound in Verify.
            dataStore.Add("PanelIndex", index);
        }

        protected override string FailureMessage
        {
            get { return "Tab index verification failed"; }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            KendoUIQuickTask[] tasks = new KendoUIQuickTask[1];
            tasks[0] = new PanelIndexQuickTask();
            return tasks;
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int actual = dataStore.GetValue<int>("PanelIndex");
            // The expected value is bound by the property name, so a data-driven value overrides
            // the stored index.
            int expected = this.BindData<int>("PanelIndex");

            return base.GenerateVerificationResult(actual, expected);
        }

        public override void ToCode()
        {
            // Generated code compares KendoPanel.PanelIndex with the PanelIndex binding.
            base.ToCode(typeof(KendoPanel), "PanelIndex", "PanelIndex");
        }

    }
}
