/*
 * Verifies a RadButton's toggle type against an expected value, and an Is/IsNot switch from the
 * base descriptor can invert the result. The constructor stores the expected type. ExtractData
 * reads the live type from the wrapped RadButton into the value store under "ButtonToggleType",
 * and Verify reads that key back and compares it with the ButtonToggleType property. ToCode and
 * GetQuickTasks offer the same check to code generation and to the quick task list. The key string
 * must match in ExtractData and Verify, or the extracted value is not found.
 */
using System;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Html.Button
{
    [Serializable]
    [DataContract(Name = "ButtonToggleTypeNewVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadButton")]
	public class ButtonToggleTypeNewVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {

        private RadButtonControlToggleType toggleType;


        public ButtonToggleTypeNewVerificationDescriptor()
        {
        }

        /// <summary>
        /// Stores the expected toggle type and maps ControlName to RadButton in
        /// TargetsCustomControlTypes. The parameterless constructor does neither and leaves
        /// toggleType at the enum's default.
        /// </summary>
        public ButtonToggleTypeNewVerificationDescriptor(Element radButton, RadButtonControlToggleType expected)
            : base("RadButton", radButton)
        {

            toggleType = expected;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadButton));
        }

        [DataMember(Name = "ButtonToggleType")]
        [Category("Behavior")]
        [Description("Current RadButton toggleType.")]
        [SentenceParam("", IsExtractedValue = true)]
        [DataDriven]
        public RadButtonControlToggleType ButtonToggleType
        {
            get
            {
                return toggleType;
            }
            set
            {
                toggleType = value;
                // The notification name must match the property name exactly, so renaming the
                // property means updating this string too.
                OnPropertyChanged("ButtonToggleType");
            }
        }



        protected override string Description
        {
            get
            {
                // An extraction step shows only the property name; a verification step appends the
                // expected value, giving "toggleType is: X." for a value printing as X.
                if (StepType == AutomationDescriptorType.Extraction)
                    return "toggleType";

                return String.Format("toggleType is: {0}.",
                    this.ButtonToggleType.ToString());
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "RadButtonToggle Type verification failed";
            }
        }

        #region Methods (4)

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("ButtonToggleType", ControlElement.As<RadButton>().ButtonToggleType);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            RadButtonControlToggleType expected = this.ButtonToggleType, actual;
            actual = dataStore.GetValue<RadButtonControlToggleType>("ButtonToggleType");

            // The check passes when equality agrees with the Is/IsNot choice. Equal with Is gives
            // true == true, which passes. Equal with IsNot gives true == false, which fails.
            // Different with IsNot gives false == false, which passes.
            return new VerificationResult((actual == expected) == (IsOrIsNot == SimpleBooleanLogic.Is), FailureMessage);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadButton), "ButtonToggleType", typeof(RadButtonControlToggleType),
                ButtonToggleType);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ButtonToggleTypeNewQuickTask() };
        }
        #endregion Methods 

	}
}
