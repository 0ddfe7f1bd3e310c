/*
 * Verification step that checks whether a Kendo panel is or is not expanded. The constructor maps
 * the recorded flag to Is or IsNot and keeps the title for display. ExtractData puts the panel's
 * Expanded value under "IsExpanded", and Verify compares it with the boolean derived from
 * IsOrIsNot. The title appears only in Description and is not part of the comparison.
 * IsExpandedQuickTask is the quick task offered for it.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.TestStudio.Translators.KendoUI.Common;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI;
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
    [DataContract(Name = "KendoUIPanelExpandedVerificationDescriptor")]
    public class KendoUIPanelExpandedVerificationDescriptor : KendoUIIsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Panel title, used only in Description.
        /// </summary>
        string title;

        public KendoUIPanelExpandedVerificationDescriptor(Element kendoPanel, bool state, string title)
            : base(kendoPanel)
        {
            // A recorded true selects Is and false selects IsNot, and the expected value in Verify
            // follows from this choice.
            this.IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.title = title;
            // Registers KendoPanel for this step's control name.
            TargetsCustomControlTypes.Add(this.ControlName, typeof(KendoPanel));
        }

        /// <summary>
        /// Leaves title null and IsOrIsNot at its default until the properties are assigned.
        /// </summary>
        public KendoUIPanelExpandedVerificationDescriptor()
        {
        }

        [Category("Behavior")]
        [DataMember(Name = "Title")]
        [Description("The current panel title.")]
        public string Title
        {
            get { return title; }
            set 
            { 
                title = value;
                this.OnPropertyChanged("Title");
            }
        }

        protected override string Description
        {
            get
            {
                // Extraction uses "Panel state"; otherwise, for example, "'Item 1' panel is
                // Expanded".
                if (StepType == AutomationDescriptorType.Extraction)
                    return "Panel state";
                else
                    return string.Format("'{0}' panel {1} Expanded", this.Title, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");

            }
        }

        protected override string FailureMessage
        {
            get { return "Tab Panel verification failed"; }
        }


        public override IQuickTask[] GetQuickTasks()
        {
            KendoUIQuickTask[] tasks = new KendoUIQuickTask[1];
            tasks[0] = new IsExpandedQuickTask();
            return tasks;
        }

        
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            KendoPanel ctl = this.ControlElement.As<KendoPanel>();
            // The key "IsExpanded" must match the one Verify reads.
            dataStore.Add("IsExpanded", ctl.Expanded);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool actual = dataStore.GetValue<bool>("IsExpanded");
            // Is expects true and IsNot expects false. For example, with IsNot, a collapsed panel
            // (actual false) passes.
            bool expected = this.IsOrIsNot == SimpleBooleanLogic.Is;

            return base.GenerateVerificationResult(actual, expected);
        }

        public override void ToCode()
        {
            // Generated code checks the Expanded property of the KendoPanel.
            base.ToCode(typeof(KendoPanel), "Expanded");
        }
    }
}
