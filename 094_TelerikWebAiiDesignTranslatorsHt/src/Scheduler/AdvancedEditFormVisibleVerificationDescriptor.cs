using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.Drawing.Design;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
    /// <summary>
    /// Verification descriptor that encapsulates the logic of verifying a Scheduler's advanced edit form visible property.  
    /// </summary>    
    [DataContract(
     Name = "AdvancedEditFormVisibleVerificationDescriptor",
     Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
    [Serializable]
    public class AdvancedEditFormVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// The bool maps straight onto IsOrIsNot: true expects the form visible, false expects it
        /// hidden. There is no other stored expected value.
        /// </summary>
        public AdvancedEditFormVisibleVerificationDescriptor(
            Element scheduler,
            bool value)
            : base("AdvancedForm", scheduler)
        {
            // Visibility is kept only in IsOrIsNot. Changing that property in the designer flips
            // the expected state.
            this.IsOrIsNot = value == true ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadScheduler));
        }

        /// <summary>
        /// Empty Constructor is mandatory for serializing and deserializing the descriptor  
        /// for saving and loading features.
        /// </summary>
        public AdvancedEditFormVisibleVerificationDescriptor()
            : base()
        {
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "visibility";
                }

                return string.Format("{0} visible",
                this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "Scheduler advanced form verification failed";
            }
        }

        #region IElementDataExtractor Members

        /// <summary>
        /// Returns the additional quick tasks that are specific for this descriptor.
        /// </summary>
        /// <returns>An array of additional quick tasks</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new AdvancedFormQuickTask() };
        }

        /// <summary>
        /// Extracts the Scheduler advanced form visible state.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "AdvancedFormVisible" must match the one read in Verify.
            dataStore.Add("AdvancedFormVisible", ControlElement.As<RadScheduler>().AdvancedFormVisible);
        }

        /// <summary>
        /// Performs a verification on the scenario description and returns its result.
        /// </summary>
        /// <returns>The verification result of the verification operation.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected bool comes only from IsOrIsNot. With IsNot the check expects false
            // rather than "not true".
            bool expected = (this.IsOrIsNot == SimpleBooleanLogic.Is) ? true : false;
            bool actual = dataStore.GetValue<bool>("AdvancedFormVisible");
            return GenerateVerificationResult(actual, expected);
        }

        #endregion

        /// <summary>
        /// Generates code for the verification.
        /// </summary>
        public override void ToCode()
        {
            // No value argument is passed, because the expected bool is implied by the is/is-not
            // setting.
            ToCode(typeof(RadScheduler), "AdvancedFormVisible");
        }
    }
}
