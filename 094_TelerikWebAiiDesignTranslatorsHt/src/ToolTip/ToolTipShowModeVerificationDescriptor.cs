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
	#region ToolTipShowModeVerificationDescriptor
	/// <summary>
	/// Verification descriptor for ToolTip ShowMode
	/// </summary>
	[System.Serializable()]
	[System.Runtime.Serialization.DataContractAttribute(Name = "ToolTipShowModeVerification",
		Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadToolTip")]
    public class ToolTipShowModeVerificationDescriptor : IsOrIsNotVerificationDescriptor
	{
		#region Fields
		/// <summary>
		/// Compared by equality alone against the live ShowMode; IsOrIsNot only affects the
		/// description text.
		/// </summary>
		private ToolTipShowMode mode;
		#endregion Fields
		
		#region Constructors
		/// <summary>
		/// Default Constructor
		/// </summary>
		public ToolTipShowModeVerificationDescriptor()
			: base()
		{
		}
		
		/// <summary>
		/// Constructor that accepts toolTip as param
		/// </summary>
		/// <param name="toolTip"></param>
		/// <param name="mode"></param>
		public ToolTipShowModeVerificationDescriptor(Element toolTip, ToolTipShowMode mode)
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
		/// The 'Show' mode of the ToolTip.
		/// </summary>
		[DataMember]
		[Category("Behavior")]
		[Description("The 'Show' mode of the ToolTip.")]
        [DataDriven]
        public ToolTipShowMode ShowMode
		{
			get { return this.mode; }
			set
			{
				this.mode = value;
				this.OnPropertyChanged("ShowMode");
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
					return "show mode";
				}
				
				return
		            String.Format(@"show mode {0} '{1}'.", (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not", ShowMode.ToString());
			}
		}

		/// <summary>
		/// Gets the description of the failed verification action
		/// </summary>
		protected override string FailureMessage
		{
            get { return String.Format(@"RadToolTip Show mode verification failed."); }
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
            // The key "ShowMode" must match the one Verify reads.
            dataStore.Add("ShowMode", toolTip.ShowMode);
		}

		/// <summary>
		/// Verify ShowMode by reading ToolTip ShowMode value from Datastore and compare.
		/// </summary>
		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
			ToolTipShowMode expected = this.mode;
			ToolTipShowMode actual = dataStore.GetValue<ToolTipShowMode>("ShowMode");

			// IsOrIsNot decides whether equal or different modes pass.
			return new VerificationResult((actual == expected) == (IsOrIsNot == SimpleBooleanLogic.Is), this.FailureMessage);
		}

		/// <summary>
		/// Descriptor Quick Tasks
		/// </summary>
		/// <returns></returns>
		public override IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[] { new ToolTipShowModeQuickTask() };
		}

		/// <summary>
		/// Method that generates descriptor C# code.
		/// </summary>
		public override void ToCode()
		{
			// Passes the enum type alongside the value so the generated code can name the enum
			// member.
			base.ToCode(typeof(RadToolTip), "ShowMode", typeof(ToolTipShowMode), this.ShowMode);
		}
		#endregion Public Methods	
	}
	#endregion ToolTipShowModeVerificationDescriptor
}
