/*
 * Compares a menu item's position index with an expected number, using the comparison type held by
 * the number comparer base class. The constructor captures the recorded index and the item title.
 * ExtractData puts the live index into the value store under "MenuItemIndex". Verify reads the
 * live index back under that key and gets the expected index through BindData with the same
 * property name, which lets the data-driven MenuItemIndex supply the value. The title is read-only
 * in the property grid and appears only in descriptions.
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
    [DataContract(Name = "KendoUIMenuItemIndexVerificationDescriptor")]
    public class KendoUIMenuItemIndexVerificationDescriptor : KendoUINumberComparerVerificationDescriptor
    {
        #region Constructor
        public KendoUIMenuItemIndexVerificationDescriptor() { }
        public KendoUIMenuItemIndexVerificationDescriptor(Element kendoMenuItem, int index, string title)
            : base(kendoMenuItem)
        {
            // The recorded index becomes the default expected value behind MenuItemIndex.
            this.index = index;
            // The title is used only for description text, not for the comparison.
            this.title = title;
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoMenuItem));
        }
        #endregion //Constructor

        #region Fields
        private int index;
        private string title;
        #endregion //Fields
        #region Properties

        [DataMember(Name = "MenuItemTitle")]
        [Category("Behavior")]
        [Description("Get or set the text of the menu item.")]
        [DataDrivenAttribute]
        [ReadOnly(true)]
        public string MenuItemTitle
        {
            get { return title; }
            set
            {
                title = value;
                OnPropertyChanged("MenuItemTitle");
            }
        }

        [DataMember(Name = "MenuItemIndex")]
        [Category("Behavior")]
        [Description("Get or set the Index of the MenuItem")]
        [DataDrivenAttribute]
        public int MenuItemIndex
        {
            get
            {
                return this.index;
            }
            set
            {
                this.index = value;
                // The notification name must match the property name, because BindData and ToCode
                // refer to it by the same string.
                OnPropertyChanged("MenuItemIndex");
            }
        }
        protected override string Description
        {
            get
            {
                // For example, with title "File" and index 2, extraction shows "'File' index" and
                // verification shows "'File'index '<CompareType>'  '2' ".
                if (StepType == AutomationDescriptorType.Extraction)
                    return String.Format("'{0}' index", MenuItemTitle);
                else
                    return String.Format("'{0}'index '{1}'  '{2}' ", MenuItemTitle, CompareType, MenuItemIndex);
            }
        }
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost,
            DescriptorValueStore dataStore)
        {
            // Reads the index from the live item through the KendoMenuItem wrapper.
            int state = ControlElement.As<KendoMenuItem>().MenuItemIndex;
            dataStore.Add("MenuItemIndex", state);
        }
        protected override string FailureMessage
        {
            get { return "MenuItem index verification failed"; }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return (new KendoUIQuickTask[] { new MenuItemIndexQuickTask() });
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int state = dataStore.GetValue<int>("MenuItemIndex");
            // The expected index comes from BindData keyed by the property name "MenuItemIndex",
            // so that string must stay in step with the property.
            int title = this.BindData<int>("MenuItemIndex");

            return GenerateVerificationResult(state, title);
        }

        public override void ToCode()
        {
            // Names the control member first and the descriptor property second; both are
            // MenuItemIndex here.
            ToCode(typeof(KendoMenuItem), "MenuItemIndex", "MenuItemIndex");
        }
        #endregion //Methods
    }
}
