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
    /// Verification descriptor that encapsulates the logic of verifying Scheduler's Calendar Visibility.  
    /// </summary>    
    [DataContract(
     Name = "CalendarVisibleVerificationDescriptor",
     Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
    [Serializable]
    public class CalendarVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// The bool maps straight onto IsOrIsNot. The expected visibility has no other storage.
        /// </summary>
        public CalendarVisibleVerificationDescriptor(
            Element scheduler,
            bool value)
            : base(scheduler)
        {
            this.IsOrIsNot = value == true ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadScheduler));
        }

        /// <summary>
        /// Empty Constructor is mandatory for serializing and deserializing the descriptor  
        /// for saving and loading features.
        /// </summary>
        public CalendarVisibleVerificationDescriptor()
            : base()
        {
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "calendar visibility";
                }

                return string.Format("calendar {0} visible",
                this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "Scheduler calendar visibility verification failed";
            }
        }

        #region IElementDataExtractor Members

        /// <summary>
        /// Returns the additional quick tasks that are specific for this descriptor.
        /// </summary>
        /// <returns>An array of additional quick tasks</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new CalendarVisibleQuickTask() };
        }

        /// <summary>
        /// Extracts the Scheduler Calendar Visibility.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "CalendarVisible" must match the one read in Verify.
            dataStore.Add("CalendarVisible", ControlElement.As<RadScheduler>().CalendarVisible);
        }

        /// <summary>
        /// Performs a verification on the scenario description and returns its result.
        /// </summary>
        /// <returns>The verification result of the verification operation.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected bool comes only from IsOrIsNot. With IsNot the check expects false.
            bool expected = (this.IsOrIsNot == SimpleBooleanLogic.Is) ? true : false;
            bool actual = dataStore.GetValue<bool>("CalendarVisible");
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
            ToCode(typeof(RadScheduler), "CalendarVisible");
        }
    }
}
