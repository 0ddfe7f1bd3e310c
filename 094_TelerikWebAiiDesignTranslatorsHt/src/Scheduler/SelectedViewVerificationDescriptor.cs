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
    #region SelectedViewVerificationDescriptor

	/// <summary>
	/// Provides a descriptor for verifying the selected view of the RadScheduler.
	/// </summary>
	[DataContract(Name = "SelectedViewVerificationDescriptor",
	Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
	[Serializable]
	public class SelectedViewVerificationDescriptor : IsOrIsNotVerificationDescriptor
	{
		#region Fields

		/// <summary>
		/// The expected view as an enum value. It is formatted by name in the description and in
		/// verification.
		/// </summary>
		private SchedulerViewNavigationType selectedView;

		#endregion

		#region Constructors

		/// <summary>
		/// Recording-time constructor. It captures the live view and registers RadScheduler as the
		/// target control type.
		/// </summary>
		public SelectedViewVerificationDescriptor(Element scheduler, SchedulerViewNavigationType view)
            : base(scheduler)
        {
            selectedView = view;
			this.TargetsCustomControlTypes.Add(ControlName,typeof(RadScheduler));
        }

		public SelectedViewVerificationDescriptor(): base()
        {
        }
        #endregion

        #region Public properties

        [DataDriven]
        [DataMember]
        [Category("Behavior")]
        [Description("The scheduler view to verify.")]
        public SchedulerViewNavigationType View
        {
            get { return selectedView; }
            set
            {
                selectedView = value;
                OnPropertyChanged("View");
            }
        }
        #endregion

        #region Protected overrides

        protected override string Description
        {
            get
            {
				// An extraction step only reads the value, so its description leaves out is/is not
				// and the view.
				if(StepType == AutomationDescriptorType.Extraction)
				{
					return "current view";
				}
                // The enum is formatted by its member name, so the description shows the view name
                // in quotes.
                return string.Format(
                    "current view {0} '{1}'",
                   IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",
                   selectedView);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "Scheduler selected view verification failed";
            }
        }

        #endregion

        #region Public overrides

        /// <summary>
        /// Provides a list of quick edit tasks defined for this descriptor.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new Scheduler.SelectedViewQuickTask() };
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Extracts current scheduler view.
        /// </summary>
        /// <param name="targetHost">Add-in host that the value will be queried from.</param>
        /// <param name="dataStore">Local value store for the code to store the extracted values.</param>
        /// <remarks>
        /// Extracted value must be stored in this descriptor instance since it will be the one
        /// verifying it.
        /// </remarks>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The view is stored as the enum itself. Verify reads it back with the same type and
            // the same key.
            dataStore.Add("SelectedView", ControlElement.As<RadScheduler>().SelectedView);
        }

        /// <summary>
        /// Performs the actual verification of the scheduler selected view.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Both sides are compared as enum names; GenerateVerificationResult applies IsOrIsNot.
            string expectedValue = View.ToString();
            SchedulerViewNavigationType actual = dataStore.GetValue<SchedulerViewNavigationType>("SelectedView");

            // The actual value is turned into its name so it matches the string form of the
            // expected value.
            return GenerateVerificationResult(actual.ToString(), expectedValue);
        }

        public override void ToCode()
        {
            // The enum type is passed with the binding for View, so the generated code can state
            // the view as a typed value.
            ToCode(typeof(RadScheduler), "SelectedView", typeof(SchedulerViewNavigationType), 
				this.BindDataCode("View"));
        }
        #endregion
    }

    #endregion SelectedViewVerificationDescriptor
}
