using System;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using System.ComponentModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.ObjectModel;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
    #region InlineEditFormVisibleVerificationDescriptor

	/// <summary>
	/// Provides a descriptor for verifying the visibility of RadScheduler inline edit form
	/// </summary>
	[DataContract(Name = "InlineEditFormVisibleVerificationDescriptor",
	Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
	[Serializable]
	public class InlineEditFormVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor
	{
		#region Constructors

		/// <summary>
		/// Visibility has no field of its own. True maps to Is and false maps to IsNot, so
		/// IsOrIsNot holds the whole expectation.
		/// </summary>
		public InlineEditFormVisibleVerificationDescriptor(Element scheduler, bool value)
            : base(scheduler)
        {
            this.IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
			this.TargetsCustomControlTypes.Add(ControlName,typeof(RadScheduler));
        }

        public InlineEditFormVisibleVerificationDescriptor(): base()
        {
        }

        #endregion

        #region Protected overrides

        protected override string Description
        {
            get
            {
				// An extraction step only reads the value, so its description leaves out is/is
				// not.
				if(StepType == AutomationDescriptorType.Extraction)
				{
					return "inline form visibility";
				}
                return string.Format(
                    "inline form {0} visible",
                    IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "Scheduler inline form verification failed";
            }
        }

        #endregion

        #region Public overrides

        /// <summary>
        /// Provides a list of quick edit tasks defined for this descriptor.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new Scheduler.InlineFormQuickTask() };
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Extracts inline form state.
        /// </summary>
        /// <param name="targetHost">Add-in host that the value will be queried from.</param>
        /// <param name="dataStore">Local value store for the code to store the extracted values.</param>
        /// <remarks>
        /// Extracted value must be stored in this descriptor instance since it will be the one
        /// verifying it.
        /// </remarks>
        public override void ExtractData(
            IAutomationHost targetHost,
            DescriptorValueStore dataStore)
        {
            // The value is stored as a bool under "InlineFormVisible". Verify reads it back with
            // GetValue<bool> under the same key, so the type and the key must stay in step.
            dataStore.Add("InlineFormVisible", ControlElement.As<RadScheduler>().InlineFormVisible);
        }

        /// <summary>
        /// Performs the actual verification of the scheduler inline form visibility.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Is expects true and IsNot expects false. A form that was hidden at recording time
            // becomes an IsNot step, which passes while the form stays hidden.
            bool expectedValue = IsOrIsNot == SimpleBooleanLogic.Is; //check for IS/IS NOT
            bool actual = dataStore.GetValue<bool>("InlineFormVisible");

            return GenerateVerificationResult(actual, expectedValue);
        }

        public override void ToCode()
        {
            // Only the property name is passed. No separate expected value is given, unlike the
            // text descriptors.
            base.ToCode(typeof(RadScheduler), "InlineFormVisible");
        }
        #endregion
    }

    #endregion InlineEditFormVisibleVerificationDescriptor
}
