using System;
using System.Runtime.Serialization;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.ComponentModel;
using ArtOfTest.Common;
using System.CodeDom;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
	/// <summary>
	/// Descriptor class to support verification of pager mode.
	/// </summary>
	[Serializable]
	[DataContract(Name = "PagerModeVerification", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
	public class PagerModeVerificationDescriptor : IsOrIsNotVerificationDescriptor	
	{
		private string mode;
		#region Constructor(s)

		/// <summary>
		/// Pager mode verification constructor.
		/// </summary>
		/// <param name="pager">The GridPager element.</param>
		/// <param name="mode">The mode to verify.</param>
		public PagerModeVerificationDescriptor(Element pager, string mode) : base("RadGridPager", pager)	
		{
			// The stored mode is compared as a string, so the expected value must match the
			// pager's reported mode text exactly, including case.
			this.mode = mode;						
			// Registers GridPager under the control name so the framework can wrap the target
			// element as that control type; the parameterless constructor skips this.
			this.TargetsCustomControlTypes.Add(ControlName, typeof(GridPager));
		}

		/// <summary>
		/// Pager mode verification default constructor.
		/// </summary>
		public PagerModeVerificationDescriptor() { }

		#endregion

		#region Properties

		#region CommonVerificationDescriptor Members
		/// <summary>
		/// Gets and sets the expected mode value.
		/// </summary>
		[SentenceParam("", IsExtractedValue = true)]
		[DataMember(Name = "Mode")]
		[Description("The pager mode.")]
		[Category("Behavior")]
		public string Mode
		{
			get { return this.mode; }
			set { this.mode = value; OnPropertyChanged("Mode"); }
		}

		/// <summary>
		/// Gets the description of this descriptor.
		/// </summary>
		protected override string Description
		{
			get
			{
				// Extraction steps show only the property name, because the expected value is supplied
				// elsewhere in the sentence.
				if (this.StepType == AutomationDescriptorType.Extraction)

					return "mode";

				// Example: with IsOrIsNot set to IsNot and Mode "NextPrev", this reads "mode is
				// not 'NextPrev'.".
				return string.Format("mode {0} '{1}'.", ((IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not"), Mode);
			}
		}

		/// <summary>
		/// Gets the error message upon failing verification.
		/// </summary>
		protected override string FailureMessage
		{
			get { return "RadGridPager: mode verification failed"; }
		}

		public override bool SupportsExtraction
		{
			get { return true; }
		}
		#endregion // Properties
		#endregion 

		#region Methods
		public override IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new PagerModeQuickTask() };
		}
		#endregion 

		#region Methods

		#region ExtractData_Verify_ToCode
		/// <summary>
		/// Method to support extraction.
		/// </summary>
		public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
			// The key "Mode" must match the key read back in Verify, or the lookup there will not
			// find the extracted value.
			dataStore.Add("Mode", this.ControlElement.As<GridPager>().Mode);
		}

		/// <summary>
		/// Method to support verification.
		/// </summary>
		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
			string actual = dataStore.GetValue<string>("Mode");
			string expected = this.Mode;

			// Comparison and Is/IsNot handling are left to the base class; both values are plain
			// strings.
			return GenerateVerificationResult(actual, expected);
		}

		/// <summary>
		/// Translate the verification descriptor into code.
		/// </summary>
		public override void ToCode()
		{
			// Unlike the numeric descriptors, the literal expected value is passed here rather
			// than a bound property name.
			base.ToCode(typeof(GridPager), "Mode", this.Mode);
		}

		#endregion // Extraction/Verify methods
		#endregion
	}	
}
