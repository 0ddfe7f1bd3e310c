/*
 * Verifies a Kendo tab's title by using a string comparison. ExtractData stores the tab's current
 * TabTitle under "TabTitle", and Verify compares it with the expected title obtained through
 * BindData under the same property name. Both constructors register KendoTab so that the element
 * is treated as a tab control. The data store key and the DataDriven property name must match.
 */
using System;
using ArtOfTest.WebAii.ObjectModel;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design;
using Telerik.TestStudio.Translators.KendoUI.Common;
using ArtOfTest.Common;


namespace Telerik.TestStudio.Translators.KendoUI.TabStrip
{
    [DataContract(Name = "KendoUITabTitleVerificationDescriptor")]
    [Serializable]
    public class KendoUITabTitleVerificationDescriptor : KendoUIStringComparerVerificationDescriptor
    {
        string name;

        /// <summary>
        /// Unlike the other parameterless descriptors here, this one passes the "KendoTab" control
        /// name to the base and registers the control type, so the mapping exists even before a
        /// title is set.
        /// </summary>
        public KendoUITabTitleVerificationDescriptor()
            : base("KendoTab")
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(Telerik.TestingFramework.Controls.KendoUI.KendoTab));
        }
        /// <summary>
        /// The recording constructor keeps the captured title as the initial expected value.
        /// </summary>
        public KendoUITabTitleVerificationDescriptor(Element kendoTab,string name)
            : base(kendoTab)
        {
            this.name = name;
            TargetsCustomControlTypes.Add(ControlName, typeof(Telerik.TestingFramework.Controls.KendoUI.KendoTab));
        }

        /// <summary>
        /// Verify reads the expected title through BindData using this property's name, so a
        /// data-driven value bound to TabTitle is used in place of the field.
        /// </summary>
        [DataDriven]
        [DataMember(Name = "TabTitle")]
        [Description("Get the Name of the Tab.")]
        [Category("Behavior")]
        public string TabTitle
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                OnPropertyChanged("TabTitle");
            }
        }

        protected override string Description
        {
            get
            {
                // Extraction steps are labelled "name". Verification steps show the comparison
                // type and the expected title in doubled quotes, for example ''Home''.
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "name";
                }
                return string.Format("Tab title '{0}' ''{1}''", this.CompareType, TabTitle);
            }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            Telerik.TestingFramework.Controls.KendoUI.KendoTab ctrl =
                  this.ControlElement.As<Telerik.TestingFramework.Controls.KendoUI.KendoTab>();

            // The title is read from the live tab at execution time, independent of the recorded
            // name.
            string value = ctrl.TabTitle;
            dataStore.Add("TabTitle", value);
        }

        protected override string FailureMessage
        {
            get
            {
                return "Tabs title verification failed";
            }
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            // Offers TabTitleQuickTask as the quick task for this verification.
            return new Telerik.TestStudio.Translators.KendoUI.Common.KendoUIQuickTask[] { new TabTitleQuickTask() };
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string actualValue = dataStore.GetValue<string>("TabTitle");

            // The expected value comes through BindData for "TabTitle", matching the DataDriven
            // property name.
            string expectedValue = this.BindData<string>("TabTitle");

            return this.GenerateVerificationResult(actualValue, expectedValue);
        }

        public override void ToCode()
        {
            ToCode(typeof(Telerik.TestingFramework.Controls.KendoUI.KendoTab), "TabTitle");

        }

    }
}
