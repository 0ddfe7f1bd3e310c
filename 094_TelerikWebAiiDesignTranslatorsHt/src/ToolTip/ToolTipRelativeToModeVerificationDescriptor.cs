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
	#region ToolTipRelativeToModeVerificationDescriptor
	/// <summary>
	/// Verification descriptor for ToolTip RelativeTo
	/// </summary>
	[System.Serializable()]
	[System.Runtime.Serialization.DataContractAttribute(Name = "ToolTipRelativeToModeVerification",
		Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadToolTip")]
    public class ToolTipRelativeToModeVerificationDescriptor : IsOrIsNotVerificationDescriptor
	{
		#region Fields
		/// <summary>
		/// Compared by equality alone against the live RelativeToMode; IsOrIsNot only affects the
		/// description text.
		/// </summary>
		private ToolTipRelativeToMode mode;
		#endregion Fields
		
		#region Constructors
		/// <summary>
		/// Default Constructor
		/// </summary>
		public ToolTipRelativeToModeVerificationDescriptor()
			: base()
		{
		}
		
		/// <summary>
		/// Constructor that accepts toolTip as param
		/// </summary>
		/// <param name="toolTip"></param>
		/// <param name="mode"></param>
		public ToolTipRelativeToModeVerificationDescriptor(Element toolTip, ToolTipRelativeToMode mode)
			: base(toolTip)
		{
			this.mode = mode;

			// This descriptor targets custom (client) controls of type RadToolTip
			//
			TargetsCustomControlTypes.Add(ControlName, typeof(RadToolTip));
		}
		#endregion Constructors

		#region Public Properties
		/// <summary>
		/// If Tooltip is relative to target element, mouse or browser.
		/// </summary>
		[DataMember]
		[Category("Behavior")]
		[Description("If Tooltip is relative to target element, mouse or browser.")]
        [DataDriven]
        public ToolTipRelativeToMode RelativeToMode
		{
			get { return this.mode; }
			set
			{
				this.mode = value;
				this.OnPropertyChanged("RelativeToMode");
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
					return "RelativeTo mode";
				}
				
				// Gives, for example, "is relative to 'Mouse'." for IsOrIsNot of Is.
				return
		            String.Format(@"{0} relative to '{1}'.", (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not", RelativeToMode.ToString());
			}
		}

		/// <summary>
		/// Gets the description of the failed verification action
		/// </summary>
		protected override string FailureMessage
		{
            get { return String.Format(@"RadToolTip RelativeTo verification failed."); }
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
            // The key "RelativeToMode" must match the one Verify reads.
            dataStore.Add("RelativeToMode", toolTip.RelativeToMode);
		}

		/// <summary>
		/// Verify RelativeTo by reading ToolTip RelativeTo value from Datastore and compare.
		/// </summary>
		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
			ToolTipRelativeToMode expected = this.mode;
			ToolTipRelativeToMode actual = dataStore.GetValue<ToolTipRelativeToMode>("RelativeToMode");

			// IsOrIsNot decides whether equal or different modes pass.
			return new VerificationResult((actual == expected) == (IsOrIsNot == SimpleBooleanLogic.Is), this.FailureMessage);
		}

		/// <summary>
		/// Descriptor Quick Tasks
		/// </summary>
		/// <returns></returns>
		public override IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new ToolTipRelativeToModeQuickTask() };
		}

		/// <summary>
		/// Method that generates descriptor C# code.
		/// </summary>
		public override void ToCode()
		{
			// Passes the enum type alongside the value so the generated code can name the enum
			// member.
			base.ToCode(typeof(RadToolTip), "RelativeToMode", typeof(ToolTipRelativeToMode), this.RelativeToMode);
		}
		#endregion Public Methods	
	}
	#endregion ToolTipRelativeToModeVerificationDescriptor
}
