/*
 * Checks whether a single option inside a menu item's popup is disabled. The constructor turns the
 * recorded state into Is or IsNot and keeps the option's title for the description, for example
 * "'Save' menu option is Disabled". ExtractData stores the option's live Disabled flag under
 * "Disabled". Verify reads the flag back from the same store and passes it, with the expected
 * outcome, to the base class helper. It is one of the verifications offered by the sub-item
 * translator.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Common;

namespace Telerik.TestStudio.Translators.KendoUI.Menu
{
    [Serializable]
    [DataContract(Name = "KendoUIMenuOptionDisabledVerificationDescriptor")]
    public class KendoUIMenuOptionDisabledVerificationDescriptor : KendoUIIsOrIsNotVerificationDescriptor
    {
        #region Constructor

        public KendoUIMenuOptionDisabledVerificationDescriptor(Element menuOption, bool state, string title)
            : base(menuOption)
        {
            // true (disabled when recorded) maps to Is, and false maps to IsNot.
            IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // Used only in description text; the check never consults it.
            this.title = title;
            // Registers KendoMenuOption, the wrapper used in ExtractData and ToCode.
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoMenuOption));
        }

        public KendoUIMenuOptionDisabledVerificationDescriptor() { }

        #endregion //Constructor

        #region Fields
        private string title;
        #endregion //Fields

        #region Properties
        [DataMember(Name = "Title")]
        [Category("Behavior")]
        [Description("The current menu option title.")]
        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
                // Raises the change notification under the property's own name.
                OnPropertyChanged("Title");
            }
        }

        protected override string Description
        {
            get
            {
                // Extraction steps show the generic "MenuOption state". Other steps include the
                // title and the expected outcome.
                if (StepType == AutomationDescriptorType.Extraction)
                    return "MenuOption state";
                else
                    return string.Format("'{0}' menu option {1} Disabled", Title, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get { return "MenuOption option verification failed"; }
        }

        #endregion //Properties

        #region Methods

        public override IQuickTask[] GetQuickTasks()
        {
            return (new KendoUIQuickTask[] { new IsDisabledOptionQuickTask() }); ;
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost,
            DescriptorValueStore dataStore)
        {
            // The key "Disabled" must match the key read in Verify.
            dataStore.Add("Disabled", ControlElement.As<KendoMenuOption>().Disabled);
        }


        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool state = dataStore.GetValue<bool>("Disabled");
            // Is becomes true and IsNot becomes false, forming the expected side of the check.
            bool is_or_is_not = IsOrIsNot == SimpleBooleanLogic.Is ? true : false;

            return GenerateVerificationResult(state, is_or_is_not);
        }

        public override void ToCode()
        {
            // Generated code reads KendoMenuOption.Disabled.
            ToCode(typeof(KendoMenuOption), "Disabled");
        }

        #endregion //Methods

    }
}
