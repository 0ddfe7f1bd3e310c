/*
 * Verifies that a Kendo tab is or is not disabled. ExtractData reads the tab's current state into
 * the value store under "IsDisabled", and Verify reads it back under the same key and compares it
 * with the expectation held in IsOrIsNot. The title is used only in Description, and GetQuickTasks
 * supplies the quick task that creates this descriptor. Both keys must stay identical, or Verify
 * will not find the extracted value.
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
    [DataContract(Name = "KendoUITabDisabledVerificationDescriptor")]
    [Serializable]
    public class KendoUITabDisabledVerificationDescriptor : KendoUIIsOrIsNotVerificationDescriptor
    {
        string title;

        public KendoUITabDisabledVerificationDescriptor(Element kendoTab, bool state,string title)
            : base(kendoTab)
        {
            // The recorded boolean is turned into the base class's is/is-not choice. For example,
            // true becomes Is, and Verify later expects true.
            this.IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // The title is kept only for Description text and does not affect the comparison.
            this.title = title;
            TargetsCustomControlTypes.Add(ControlName, typeof(Telerik.TestingFramework.Controls.KendoUI.KendoTab));
        }

        /// <summary>
        /// This parameterless constructor sets no title or control-type registration. Those come
        /// from deserialized or edited properties.
        /// </summary>
        public KendoUITabDisabledVerificationDescriptor()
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
                // Extraction steps get the fixed label "Tab state". Verification steps use the
                // title, for example "'Home' tab is not Disabled".
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "Tab state";
                }
                return string.Format("'{0}' tab {1} Disabled", Title, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "Tab Disabled verification failed";
            }
        }


        public override ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new KendoUIQuickTask[] { new IsDisabledQuickTask() };
        }


        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            Telerik.TestingFramework.Controls.KendoUI.KendoTab ctrl =
                  this.ControlElement.As<Telerik.TestingFramework.Controls.KendoUI.KendoTab>();

            // Disabled is a method call on KendoTab, and its boolean result is stored under the
            // key that Verify reads.
            dataStore.Add("IsDisabled", ctrl.Disabled());
        }


        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool actualValue = dataStore.GetValue<bool>("IsDisabled");

            // Is maps to an expected value of true, and IsNot maps to false.
            bool expectedValue = IsOrIsNot == SimpleBooleanLogic.Is;

            return GenerateVerificationResult(actualValue, expectedValue);
        }

        public override void ToCode()
        {
            // The member text includes the parentheses because on KendoTab, Disabled is a method,
            // as the call in ExtractData shows.
            ToCode(typeof(Telerik.TestingFramework.Controls.KendoUI.KendoTab), "Disabled()");
        }
    }
}
