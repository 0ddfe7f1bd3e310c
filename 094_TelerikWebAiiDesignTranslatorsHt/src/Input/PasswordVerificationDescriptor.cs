/*
 * Defines a test step that checks whether a RadTextBox is or is not in password mode. ExtractData
 * stores IsInPasswordMode under a key of the same name. Verify compares that value with true for
 * Is and false for IsNot, and ToCode emits a check on the same property.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Input
{
    /// <summary>
    /// This custom descriptor provides password mode state verification 
    /// operations for a RadTextBox control.
    /// </summary>
    [Serializable()]
    [DataContract(Name = "PasswordVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadInput")]
    public class PasswordVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Passes "RadTextBox" to the base together with the element; a value of true means the
        /// step expects password mode.
        /// </summary>
        public PasswordVerificationDescriptor(Element input, bool value)
            : base("RadTextBox", input)
        {
            this.IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            // Only this constructor registers the RadTextBox target type; the parameterless one
            // adds nothing.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadTextBox));
        }

        public PasswordVerificationDescriptor()
        {
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return "password mode";
                // IsNot yields is not in password mode.; an extraction step only says password
                // mode.
                return string.Format("{0} in password mode.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "RadTextBox: input password mode verification failed!";
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            IQuickTask[] tasks = { new PasswordQuickTask() };
            return tasks;
        }
        #region Access methods
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "IsInPasswordMode" must match the one that Verify reads back.
            dataStore.Add("IsInPasswordMode", this.ControlElement.As<RadTextBox>().IsInPasswordMode);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool actualValue = dataStore.GetValue<bool>("IsInPasswordMode");
            // The expectation is true for Is and false for IsNot; the actual value is the boolean
            // that ExtractData stored.
            bool targetValue = this.IsOrIsNot == SimpleBooleanLogic.Is;

            return GenerateVerificationResult(actualValue, targetValue);
        }

        public override void ToCode()
        {
            // The generated code reads RadTextBox.IsInPasswordMode, the same property that
            // ExtractData reads.
            this.ToCode(typeof(RadTextBox), "IsInPasswordMode");
        }
        #endregion
    }
}
