/*
 * Records a menu's closeOnClick setting and checks it as an is or is-not verification step.
 * ExtractData reads the flag from the live KendoMenu into the value store under "closeOnClick".
 * Verify later reads the flag back under that key and passes it, together with the expected Is or
 * IsNot choice, to the base class helper. ExtractData must therefore fill the same store before
 * Verify runs. ToCode and GetQuickTasks expose the same check for generated code and for quick
 * tasks.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Common;

namespace Telerik.TestStudio.Translators.KendoUI.Menu
{
    [Serializable]
    [DataContract(Name = "KendoUIMenuCloseOnClickVerificationDescriptor")]
    public class KendoUIMenuCloseOnClickVerificationDescriptor : KendoUIIsOrIsNotVerificationDescriptor
    {
        #region Constructor
        /// <summary>
        /// Sets nothing itself, so the expected outcome and the KendoMenu type mapping come only
        /// from the base class or from stored step data.
        /// </summary>
        public KendoUIMenuCloseOnClickVerificationDescriptor() { }
        public KendoUIMenuCloseOnClickVerificationDescriptor(Element menuElement, bool value)
            : base(menuElement)
        {
            // A captured value of true becomes Is and false becomes IsNot, so a menu recorded with
            // closeOnClick true describes itself as "CloseOnClick property is true."
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // Maps ControlName to KendoMenu, the same type that ExtractData and ToCode work with.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(KendoMenu));
        }
        #endregion //Constructor

        #region Properties

        protected override string Description
        {
            get
            {
                // An extraction step shows only the property name. Other steps show the
                // expected outcome, for example "CloseOnClick property is not true."
                if (StepType == AutomationDescriptorType.Extraction)
                    return "CloseOnClick property";
                else
                    return string.Format("CloseOnClick property {0} true.",
                        IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get { return "Menu CloseOnClick verification failed"; }
        }

        #endregion //Properties

        #region Methods

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost,
            DescriptorValueStore dataStore)
        {
            // The key "closeOnClick" must match the key Verify reads, or the lookup there fails.
            dataStore.Add("closeOnClick", ControlElement.As<KendoMenu>().closeOnClick);
        }


        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Turns the expected outcome into a bool: Is gives true and IsNot gives false.
            bool is_or_is_not = IsOrIsNot == SimpleBooleanLogic.Is ? true : false;
            bool state = dataStore.GetValue<bool>("closeOnClick");

            return GenerateVerificationResult(state, is_or_is_not);
        }

        public override void ToCode()
        {
            // Points generated code at KendoMenu's closeOnClick member, the same member that
            // ExtractData reads.
            ToCode(typeof(KendoMenu), "closeOnClick");
        }
       
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new CloseOnClickQuickTask() };
        }

        #endregion //Methods
    }
}
