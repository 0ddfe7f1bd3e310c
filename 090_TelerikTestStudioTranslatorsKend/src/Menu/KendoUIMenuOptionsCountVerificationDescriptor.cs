/*
 * Counts the options under a menu item and compares the number with an expected count, using the
 * number comparer base class. ExtractData takes AllOptions.Count from the element wrapped as a
 * KendoMenuItem and stores it under "MenuOptionsCount". Verify reads the count back and compares
 * it with the value BindData returns for the data-driven MenuOptionsCount property. An item with
 * no options yields 0, which is then compared like any other number.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Common;
using ArtOfTest.Common.Design.ProjectModel;
using CommonDesign = ArtOfTest.Common.Design;

namespace Telerik.TestStudio.Translators.KendoUI.Menu
{
    [Serializable]
    [DataContract(Name = "KendoUIMenuOptionsCountVerificationDescriptor")]
    public class KendoUIMenuOptionsCountVerificationDescriptor : KendoUINumberComparerVerificationDescriptor
    {
        #region Constructor
        public KendoUIMenuOptionsCountVerificationDescriptor() { }
        public KendoUIMenuOptionsCountVerificationDescriptor(Element kendoMenuOption, int count)
            :base(kendoMenuOption)
        {
            // The recorded count becomes the default expected value behind MenuOptionsCount.
            this.count = count;
            // The element is treated as a KendoMenuItem, matching the wrapper used in ExtractData
            // and ToCode.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(KendoMenuItem));
        }
        #endregion //Constructor

        #region Fields
        private int count;
        #endregion //Fields
        #region Properties
         [DataMember(Name = "MenuOptionsCount")]
        [Category("Behavior")]
        [Description("Get or set the options count of the Menu.")]
        [DataDrivenAttribute]
        public int MenuOptionsCount
        {
            get
            {
                return this.count;
            }
            set
            {
                this.count = value;
                // The notification name matches the key used by ExtractData, Verify and ToCode.
                OnPropertyChanged("MenuOptionsCount");
            }
        }
        protected override string Description
        {
            get
            {
                // Extraction steps show the fixed text "MenuOptions Count". Others show, for
                // example, "Menu options count '<CompareType>' '3'".
                if (StepType == AutomationDescriptorType.Extraction)
                    return String.Format("MenuOptions Count");
                else
                    return String.Format("Menu options count '{0}' '{1}'", CompareType, MenuOptionsCount);
            }
        }
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost,
           DescriptorValueStore dataStore)
        {
            // Counts every entry in the item's AllOptions collection at the moment of extraction.
            int state = ControlElement.As<KendoMenuItem>().AllOptions.Count;
            dataStore.Add("MenuOptionsCount", state);
        }
        protected override string FailureMessage
        {
            get { return "Options count verification failed"; }
        }
        public override IQuickTask[] GetQuickTasks()
        {
            return (new KendoUIQuickTask[] { new OptionsCountQuickTask() });
        }
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int state = dataStore.GetValue<int>("MenuOptionsCount");
            // The expected count comes from BindData keyed by the property name.
            int title = this.BindData<int>("MenuOptionsCount");

            return GenerateVerificationResult(state, title);
        }
        public override void ToCode()
        {
            // The control member here is a nested path, AllOptions.Count, rather than a single
            // property, and an extra true argument is passed along with it.
            ToCode(typeof(KendoMenuItem), "AllOptions.Count", "MenuOptionsCount", true);
        }
        #endregion //Methods
    }
}
