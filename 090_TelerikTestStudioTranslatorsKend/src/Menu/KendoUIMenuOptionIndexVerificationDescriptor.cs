/*
 * Compares a menu option's position index with an expected number, using the comparison type held
 * by the number comparer base class. The constructor records the index and the option title.
 * ExtractData stores the live MenuOptionIndex under "MenuOptionIndex". Verify reads it back and
 * compares it with the expected value obtained through BindData on the data-driven MenuOptionIndex
 * property. The title is read-only in the property grid and only feeds the description.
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
    [DataContract(Name = "KendoUIMenuOptionIndexVerificationDescriptor")]
    public class KendoUIMenuOptionIndexVerificationDescriptor : KendoUINumberComparerVerificationDescriptor
    {
        #region Constructor
        public KendoUIMenuOptionIndexVerificationDescriptor() { }
        public KendoUIMenuOptionIndexVerificationDescriptor(Element kendoMenuOption, int index, string title)
            : base(kendoMenuOption)
        {
            // The recorded index becomes the default expected value behind MenuOptionIndex.
            this.index = index;
            // Kept for display; the comparison never reads it.
            this.title = title;
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoMenuOption));
        }
        #endregion //Constructor

        #region Fields
        private int index;
        private string title;
        #endregion //Fields

        #region Properties

        [DataMember(Name = "MenuOptionTitle")]
        [Category("Behavior")]
        [Description("Get or set the text of the menu option.")]
        [DataDrivenAttribute]
        [ReadOnly(true)]
        public string MenuOptionTitle
        {
            get { return title; }
            set
            {
                title = value;
                OnPropertyChanged("MenuOptionTitle");
            }
        }

        [DataMember(Name = "MenuOptionIndex")]
        [Category("Behavior")]
        [Description("Get or set the Index of the MenuOption")]
        [DataDrivenAttribute]
        public int MenuOptionIndex
        {
            get
            {
                return this.index;
            }
            set
            {
                this.index = value;
                // The notification name matches the string passed to BindData and ToCode, so
                // renaming one requires renaming all of them.
                OnPropertyChanged("MenuOptionIndex");
            }
        }
        protected override string Description
        {
            get
            {
                // For example, with title "Save" and index 0, extraction shows "'Save' index" and
                // verification shows "'Save'index '<CompareType>'  '0' ".
                if (StepType == AutomationDescriptorType.Extraction)
                    return String.Format("'{0}' index", MenuOptionTitle);
                else
                    return String.Format("'{0}'index '{1}'  '{2}' ", MenuOptionTitle, CompareType, MenuOptionIndex);
            }
        }
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost,
            DescriptorValueStore dataStore)
        {
            // Reads the index from the live option through the KendoMenuOption wrapper.
            int state = ControlElement.As<KendoMenuOption>().MenuOptionIndex;
            dataStore.Add("MenuOptionIndex", state);
        }
        protected override string FailureMessage
        {
            get { return "MenuOption index verification failed"; }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return (new KendoUIQuickTask[] { new MenuOptionIndexQuickTask() });
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int state = dataStore.GetValue<int>("MenuOptionIndex");
            // The expected index is resolved through BindData by property name, so the value can
            // come from data binding instead of the field.
            int title = this.BindData<int>("MenuOptionIndex");

            return GenerateVerificationResult(state, title);
        }

        public override void ToCode()
        {
            // Control member and descriptor property are both MenuOptionIndex.
            ToCode(typeof(KendoMenuOption), "MenuOptionIndex", "MenuOptionIndex");
        }
        #endregion //Methods
    }
}
