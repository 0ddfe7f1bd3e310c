/*
 * Serializable verification step for the ShowButton flag of a RadTextBox. The expected state is
 * not kept in a field; the constructor encodes it in the inherited IsOrIsNot setting. ExtractData
 * puts the live ShowButton value into the store, and Verify compares that stored value with the
 * boolean read back from IsOrIsNot, so switching the step between Is and Is Not flips the
 * expectation.
 */
using System;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.ObjectModel;
using InputControl = Telerik.WebAii.Controls.Html.RadTextBox;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Input
{
    /// <summary>
    /// Defines an Verification Descriptor for verifying whether the built-in button of the RadTextBox control is enabled.
    /// </summary>
    [System.Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "TextBoxButtonVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadInput")]
    public class TextBoxButtonVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Constructor(s)
        
        /// <summary>
        /// Recording constructor. It encodes the expected state and maps ControlName to the
        /// RadTextBox wrapper.
        /// </summary>
        public TextBoxButtonVerificationDescriptor(Element input, bool isButtonEnabled)
            : base("RadTextBox", input)
        {
            // true becomes Is and false becomes IsNot; Verify later turns IsOrIsNot back into the
            // same boolean.
            IsOrIsNot = (isButtonEnabled ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot);
            TargetsCustomControlTypes.Add(ControlName, typeof(InputControl));
        }

        /// <summary>
        /// Leaves IsOrIsNot and the control mapping at the base class defaults.
        /// </summary>
        public TextBoxButtonVerificationDescriptor()
        {
        }

        #endregion

        #region Protected Members

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    // Extraction steps use only the short noun phrase.
                    return "built-in button enabled state";
                }

                // For example, IsNot gives "built-in button is not enabled.".
                return string.Format("built-in button {0} enabled.", (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // Fixed text; it does not state which of the two states was expected.
                return "RadTextBox: built-in button enabled verification failed!";
            }
        }

        #endregion

        #region Public Methods

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new TextBoxButtonEnabledQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads the live control, so the stored value reflects the moment of extraction.
            dataStore.Add("ShowButton", ControlElement.As<InputControl>().ShowButton);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The key must match "ShowButton" as written by ExtractData.
            bool expected = dataStore.GetValue<bool>("ShowButton");
            // Derived from IsOrIsNot: Is gives true and IsNot gives false. For example, a step
            // recorded with the button shown holds Is, so actual is true and is compared with a
            // stored ShowButton of true.
            bool actual = (IsOrIsNot == SimpleBooleanLogic.Is);

            return GenerateVerificationResult(expected, actual);
        }

        public override void ToCode()
        {
            // Generated code targets the ShowButton property of the RadTextBox wrapper, and no
            // bound-value expression is passed.
            ToCode(typeof(InputControl), "ShowButton");
        }

        #endregion

    }
}
