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
    #region SchedulerModalDialogVisibleVerificationDescriptor

	/// <summary>
	/// Provides a descriptor for verifying the visibility of the RadScheduler modal edit/delete dialog.
	/// </summary>
	[DataContract(Name = "SchedulerModalDialogVisibleVerificationDescriptor",
	Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
	[Serializable]
	public class SchedulerModalDialogVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor
	{
		#region Fields

		/// <summary>
		/// Dialog title captured at recording time. It only selects the wording of Description;
		/// extraction and verification never read it.
		/// </summary>
		string dialogTitle;

		#endregion

		#region Constructors

		/// <summary>
		/// Recording-time constructor. True maps to Is and false to IsNot, and the title decides
		/// the description wording.
		/// </summary>
		public SchedulerModalDialogVisibleVerificationDescriptor(Element scheduler, bool value, string title)
			: base(scheduler)
		{
			this.IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
			this.dialogTitle = title;
			this.TargetsCustomControlTypes.Add(ControlName,typeof(RadScheduler));
		}

		public SchedulerModalDialogVisibleVerificationDescriptor(): base()
		{
		}
		
		#endregion

		#region Public properites

		/// <summary>
		/// Gets or sets the title of the modal dialog to be verified 
		/// </summary>
		[Category("Behavior"), DataDriven]
		[Description("Dialog title")]
		[DataMember]
        public string DialogTitle
        {
            get { return dialogTitle; }
            set
            {
                dialogTitle = value;
                OnPropertyChanged("DialogTitle");
            }
        }

		#endregion

		#region Protected overrides

		protected override string Description
		{
			get
			{
				// Edit is tested first, so a title that contains both "Edit" and "Dele" is
				// described as an edit dialog. Contains is an ordinal, case-sensitive match.
				if (this.dialogTitle.Contains("Edit"))
				{
					if(StepType == AutomationDescriptorType.Extraction)
					{
						return "modal dialog for edit visibility";
					}
					return string.Format("modal dialog for edit {0} visible",
						IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
				}
				else if (this.dialogTitle.Contains("Dele")
					|| this.dialogTitle.EndsWith("delete", StringComparison.OrdinalIgnoreCase))
				{
					if(StepType == AutomationDescriptorType.Extraction)
					{
						return "modal dialog for delete visibility";
					}
					return string.Format("modal dialog for delete {0} visible",
						IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
				}

				// A title that matches neither test falls through to this text.
				return "Not implemented type of dialog";
			}
		}

		protected override string FailureMessage
		{
			get
			{
				return "Scheduler modal dialog verification failed";
			}
		}

		#endregion

		#region Public overrides

		/// <summary>
		/// Provides a list of quick edit tasks defined for this descriptor.
		/// </summary>
		public override IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new Scheduler.ModalDialogVisibleQuickTask() };
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Extracts modal dialog visibility.
		/// </summary>
		/// <param name="targetHost">Add-in host that the value will be queried from.</param>
		/// <param name="dataStore">Local value store for the code to store the extracted values.</param>
		/// <remarks>
		/// Extracted value must be stored in this descriptor instance since it will be the one
		/// verifying it.
		/// </remarks>
		public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
			// Visibility is read from the scheduler as a whole, so the check does not depend on
			// the dialog title.
			dataStore.Add("ModalDialogVisible", this.ControlElement.As<RadScheduler>().IsVisibleModalDialog);
		}

		/// <summary>
		/// Performs the actual verification of the scheduler modal dialog visibility.
		/// </summary>
		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
			// Is expects true and IsNot expects false, compared against the bool stored under
			// "ModalDialogVisible".
			bool expectedValue = IsOrIsNot == SimpleBooleanLogic.Is; //check for IS/IS NOT
			bool actual = dataStore.GetValue<bool>("ModalDialogVisible");

			return GenerateVerificationResult(actual, expectedValue);
		}

		public override void ToCode()
		{
			ToCode(typeof(RadScheduler), "IsVisibleModalDialog");
		}
		#endregion

		
	}

	#endregion SchedulerModalDialogVisibleVerificationDescriptor
}
