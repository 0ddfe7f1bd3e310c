using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.ToolTip
{
	#region ToolTipTargetControlIdVerificationDescriptor
	/// <summary>
	/// Verification descriptor for ToolTip TargetControlId
	/// </summary>
	[System.Serializable()]
	[System.Runtime.Serialization.DataContractAttribute(Name = "ToolTipTargetControlIdVerification",
		Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadToolTip")]
    public class ToolTipTargetControlIdVerificationDescriptor : IsOrIsNotVerificationDescriptor
	{
		#region Fields
		/// <summary>
		/// Compared with the live TargetControlId by ordinal string equality, so case matters, and
		/// null and empty are treated as different values.
		/// </summary>
		private string id;
		#endregion Fields
		
		#region Constructors
		/// <summary>
		/// Default Constructor
		/// </summary>
		public ToolTipTargetControlIdVerificationDescriptor()
			: base()
		{
		}
		
		/// <summary>
		/// Constructor that accepts toolTip as param
		/// </summary>
		/// <param name="toolTip"></param>
		/// <param name="id"></param>
		public ToolTipTargetControlIdVerificationDescriptor(Element toolTip, string id)
			: base(toolTip)
		{
			this.id = id;

			// This descriptor targets custom (client) controls of type RadToolTip
			//
			TargetsCustomControlTypes.Add(ControlName, typeof(RadToolTip));
		}
		#endregion Constructors

		#region Public Properties
		/// <summary>
		/// The target control Id of the ToolTip.
		/// </summary>
		[DataMember(Name="TargetId")]
		[Category("Behavior")]
		[Description("The target control Id of the ToolTip.")]
        [DataDriven]
        public string TargetId
		{
			get { return this.id; }
			set
			{
				this.id = value;
				this.OnPropertyChanged("TargetId");
			}
		}
		#endregion Public Properties

		#region Protected Properties
		/// <summary>
		/// Gets the verification Description.
		/// </summary>
		protected override string Description
		{
			get {
				if (StepType == AutomationDescriptorType.Extraction)
				{
					return "target control Id";
				}
				
				// Shows "empty" for both null and an empty string, even though Verify treats those
				// two as different.
				return
                    String.Format(@"target control Id {0} '{1}'.", (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not", String.IsNullOrEmpty(this.TargetId) ? "empty" : this.TargetId);
			}
		}

		/// <summary>
		/// Gets the description of the failed verification action
		/// </summary>
		protected override string FailureMessage
		{
            get { return String.Format(@"RadToolTip target control Id verification failed."); }
		}
		#endregion Protected Properties

		#region Public Methods
		/// <summary>
		/// ExtractData
		/// </summary>
		/// <param name="targetHost"></param>
		/// <param name="dataStore"></param>
		public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
            RadToolTip toolTip = this.ControlElement.As<RadToolTip>();
            dataStore.Add("TargetControlId", toolTip.TargetControlId);
		}

		/// <summary>
		/// Verify TargetControlId by reading ToolTip TargetControlId value from Datastore and compare.
		/// </summary>
		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
			string expected = this.id;
			string actual = dataStore.GetValue<string>("TargetControlId");

			// IsOrIsNot decides whether equal or different ids pass.
			return new VerificationResult((actual == expected) == (IsOrIsNot == SimpleBooleanLogic.Is), this.FailureMessage);
		}

		/// <summary>
		/// Descriptor Quick Tasks
		/// </summary>
		/// <returns></returns>
		public override IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new ToolTipTargetControlIdQuickTask() };
		}

		/// <summary>
		/// Method that generates descriptor C# code.
		/// </summary>
		public override void ToCode()
		{
			base.ToCode(typeof(RadToolTip), "TargetControlId", this.TargetId);
		}
		#endregion Public Methods	
	}
	#endregion ToolTipTargetControlIdVerificationDescriptor
}
