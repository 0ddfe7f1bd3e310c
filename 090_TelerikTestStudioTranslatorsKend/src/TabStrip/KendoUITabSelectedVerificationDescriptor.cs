/*
 * Verifies that a Kendo tab is or is not selected. ExtractData stores the tab's Selected value
 * under "IsSelected", and Verify reads it back and compares it with the expectation that IsOrIsNot
 * encodes. The title appears only in Description text, and GetQuickTasks offers
 * IsSelectedQuickTask as the matching quick task. The store key must be the same in both methods.
 */
using System;
using ArtOfTest.WebAii.ObjectModel;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design;
using ArtOfTest.Common;
using Telerik.TestStudio.Translators.KendoUI.Common;

namespace Telerik.TestStudio.Translators.KendoUI.TabStrip
{
    [DataContract(Name = "KendoUITabSelectedVerificationDescriptor")]
    [Serializable]
    public class KendoUITabSelectedVerificationDescriptor : KendoUIIsOrIsNotVerificationDescriptor
    {
        string title;

        public KendoUITabSelectedVerificationDescriptor(Element kendoTab, bool state,string title)
            : base(kendoTab)
        {
            // The recorded state becomes Is or IsNot. For example, a tab selected at recording
            // time gives Is, and Verify then expects true.
            this.IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.title = title;
            TargetsCustomControlTypes.Add(ControlName, typeof(Telerik.TestingFramework.Controls.KendoUI.KendoTab));
        }

        /// <summary>
        /// This parameterless constructor leaves the title unset and registers no control type.
        /// Both are filled from properties afterwards.
        /// </summary>
        public KendoUITabSelectedVerificationDescriptor()
        {

        }

        [Category("Behavior")]
        [DataMember(Name = "Title")]
        [Description("The current tab title.")]
        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                OnPropertyChanged("Title");
            }
        }

        protected override string Description
        {
            get
            {
                // Extraction steps are labelled "Tab state". Verification steps read, for example,
                // "'Home' tab is Selected".
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "Tab state";
                }
                return string.Format("'{0}' tab {1} Selected", Title, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "IsTabSelected verification failed";
            }
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new KendoUIQuickTask[] { new IsSelectedQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            Telerik.TestingFramework.Controls.KendoUI.KendoTab ctrl =
                  this.ControlElement.As<Telerik.TestingFramework.Controls.KendoUI.KendoTab>();
            
            // Selected is read as a property here, unlike Disabled, which the disabled descriptor
            // calls as a method.
            dataStore.Add("IsSelected", ctrl.Selected);

        }


        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool actualValue = dataStore.GetValue<bool>("IsSelected");

            // Is maps to an expected value of true, and IsNot maps to false. The extracted value
            // must equal this boolean for the step to pass.
            bool expectedValue = IsOrIsNot == SimpleBooleanLogic.Is;

            return GenerateVerificationResult(actualValue, expectedValue);
        }

        public override void ToCode()
        {
            // The Selected property of KendoTab is the member named for generated code.
            ToCode(typeof(Telerik.TestingFramework.Controls.KendoUI.KendoTab), "Selected");
        }
    }
}
