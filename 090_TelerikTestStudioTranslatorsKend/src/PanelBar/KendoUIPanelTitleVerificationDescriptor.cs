/*
 * Verification step that compares a Kendo panel's title text with an expected string, using the
 * base class's string comparison. Both constructors register KendoPanel as the control type.
 * ExtractData stores the live PanelTitle under "PanelTitle", and Verify compares it with the bound
 * expected title. ToCode emits the same property check, and PanelTitleQuickTask is the quick task
 * offered for it.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestingFramework.Controls.KendoUI;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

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
    [DataContract(Name = "KendoUIPanelTitleVerificationDescriptor")]
    public class KendoUIPanelTitleVerificationDescriptor : KendoUIStringComparerVerificationDescriptor
    {
        /// <summary>
        /// Expected panel title, exposed as PanelTitle.
        /// </summary>
        private string name;

        /// <summary>
        /// Unlike the parameterless constructors of the sibling panel descriptors, this one passes
        /// a control name and registers the panel type even without an element.
        /// </summary>
        public KendoUIPanelTitleVerificationDescriptor()
            : base("KendoPanel")
        {
            TargetsCustomControlTypes.Add(this.ControlName, typeof(KendoPanel));
        }

        public KendoUIPanelTitleVerificationDescriptor(Element kendoPanel, string name)
            : base(kendoPanel)
        {
           this.name = name;
           // Maps the control name to KendoPanel so the element resolves as a panel.
           TargetsCustomControlTypes.Add(this.ControlName, typeof(KendoPanel));
        }

        [Category("Behavior")]
        [DataMember(Name = "PanelTitle")]
        [DataDriven]
        [Description("Get the Name of the Panel.")]
        public string PanelTitle
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
                this.OnPropertyChanged("PanelTitle");
            }
        }

        protected override string Description
        {
            get
            {
                // Extraction uses "name"; otherwise the comparison type and expected title are
                // shown, for example with title "Mail".
                if (StepType == AutomationDescriptorType.Extraction)
                    return "name";

                else return string.Format("Panel title '{0}' ''{1}''", this.CompareType, this.PanelTitle);
            }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            KendoPanel panel = this.ControlElement.As<KendoPanel>();
            // The actual title is read from the live panel when the step runs.
            string title = panel.PanelTitle;
            // Stored under "PanelTitle", the key Verify reads back.
            dataStore.Add("PanelTitle", title);
        }

        protected override string FailureMessage
        {
            get { return "Panel title verification failed"; }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            KendoUIQuickTask[] tasks = new KendoUIQuickTask[1];
            tasks[0] = new PanelTitleQuickTask();
            return tasks;
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string actual = dataStore.GetValue<string>("PanelTitle");
            // Bound by property name, so a data-driven value replaces the stored title.
            string expected = this.BindData<string>("PanelTitle");
            return base.GenerateVerificationResult(actual, expected);
        }

        public override void ToCode()
        {
            // Generated code compares KendoPanel.PanelTitle with the expected title.
            base.ToCode(typeof(KendoPanel), "PanelTitle");
        }

    }
}
