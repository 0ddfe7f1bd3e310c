/*
 * Compares a menu option's title with an expected string, using the comparison type held by the
 * string comparer base class. The recorded title serves as both the display text and the default
 * expected value behind the data-driven MenuOptionTitle property. ExtractData copies the live
 * title into the value store under "MenuOptionTitle". Verify reads it back and compares it with
 * the value BindData returns for that property.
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
    [DataContract(Name = "KendoUIMenuOptionTitleVerificationDescriptor")]
    public class KendoUIMenuOptionTitleVerificationDescriptor : KendoUIStringComparerVerificationDescriptor
    {
        #region Constructor

        public KendoUIMenuOptionTitleVerificationDescriptor() { }
        public KendoUIMenuOptionTitleVerificationDescriptor(Element kendoMenuOption, string title)
            : base(kendoMenuOption)
        {
            // The recorded title becomes the expected value unless data binding replaces it.
            this.title = title;
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoMenuOption));
        }
        #endregion //Constructor

        #region Fields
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
                // Raises the notification under the name that BindData and ToCode rely on.
                OnPropertyChanged("MenuOptionTitle");
            }
        }

        protected override string Description
        {
            get
            {
                // For a non-extraction step with title "Save", the text reads "MenuOption title
                // <CompareType> 'Save'".
                if (StepType == AutomationDescriptorType.Extraction)
                    return String.Format("'{0}' index", MenuOptionTitle);
                else
                    return String.Format("MenuOption title {0} '{1}'", CompareType, MenuOptionTitle);
            }
        }

        protected override string FailureMessage
        {
            get { return "MenuOption title verification failed"; }
        }

        #endregion //Properties

        #region Methods
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost,
            DescriptorValueStore dataStore)
        {
            // Takes the title from the live KendoMenuOption wrapper.
            string title = ControlElement.As<KendoMenuOption>().MenuOptionTitle;
            dataStore.Add("MenuOptionTitle", title);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return (new KendoUIQuickTask[] { new MenuOptionTitleQuickTask() });
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {

            string state = dataStore.GetValue<string>("MenuOptionTitle");
            // The expected title is fetched through BindData by property name.
            string title = this.BindData<string>("MenuOptionTitle");

            return GenerateVerificationResult(state, title);
        }

        public override void ToCode()
        {
            // Generated code compares against KendoMenuOption.MenuOptionTitle.
            ToCode(typeof(KendoMenuOption), "MenuOptionTitle");
        }

        #endregion //Methods
    }
}
