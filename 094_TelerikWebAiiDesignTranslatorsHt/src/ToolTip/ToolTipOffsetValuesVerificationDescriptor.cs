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
	#region ToolTipOffsetValuesVerificationDescriptor
	/// <summary>
	/// Verification descriptor for ToolTip Offset values (OffsetX, OffsetY)
	/// </summary>
	[System.Serializable()]
	[System.Runtime.Serialization.DataContractAttribute(Name = "ToolTipOffsetValuesVerification",
		Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadToolTip")]
    [SentenceAttribute("Tooltip offset values", "Verify tooltip {OffsetType} {CompareType} {OffsetValue}.")]
    public class ToolTipOffsetValuesVerificationDescriptor : NumberComparerVerificationDescriptor, IExtendedParamEditorInfo
	{
		#region Fields
		/// <summary>
		/// Only OffsetX and OffsetY are read in ExtractData; any other value leaves the extracted
		/// offset at -1.
		/// </summary>
		private ToolTipOffsetType type;
		private int offset;
		#endregion Fields

		#region Constructors
		/// <summary>
		/// Default Constructor
		/// </summary>
		public ToolTipOffsetValuesVerificationDescriptor()
			: base()
		{
			// This descriptor targets custom (client) controls of type RadToolTip
			//
			TargetsCustomControlTypes.Add(ControlName, typeof(RadToolTip));
		}

		/// <summary>
		/// Constructor that accepts toolTip as param
		/// </summary>
		/// <param name="toolTip"></param>
		/// <param name="type"></param>
		/// <param name="value"></param>
		public ToolTipOffsetValuesVerificationDescriptor(Element toolTip, ToolTipOffsetType type, int value)
			: base(toolTip)
		{
			this.type = type;
			this.offset = value;

			// This descriptor targets custom (client) controls of type RadToolTip
			//
			TargetsCustomControlTypes.Add(ControlName, typeof(RadToolTip));
		}
		#endregion Constructors

		#region Public Properties
		/// <summary>
		/// The ToolTip offset (X, Y) value.
		/// </summary>
		[DataMember]
		[Category("Behavior")]
		[Description("The ToolTip offset (X, Y) value.")]
        [SentenceParamAttribute("value?", IsExtractedValue = true)]
        [DataDriven]
		public int OffsetValue
		{
			get { return this.offset; }
			set
			{
				this.offset = value;
				this.OnPropertyChanged("OffsetValue");
			}
		}
		
		/// <summary>
		/// The ToolTip offset type.
		/// </summary>
		[DataMember]
		[Category("Behavior")]
		[Description("The ToolTip offset type.")]
        [SentenceParamAttribute("type?", IsExtractedValue = true)]
        [DataDriven]
        public ToolTipOffsetType OffsetType
		{
			get { return this.type; }
			set
			{
				this.type = value;
				this.OnPropertyChanged("OffsetType");
			}
		}
		#endregion Public Properties

		#region Protected Properties
		/// <summary>
		/// Gets the verification Description.
		/// </summary>
		protected override string Description
		{
			get
			{
				if (StepType == AutomationDescriptorType.Extraction)
				{
					return OffsetType.ToString();
				}

				// Gives, for example, "'OffsetX' 'Equal' '10'." once the CompareType enum name is
				// filled in.
				return String.Format(@"'{0}' '{1}' '{2}'.", OffsetType, CompareType, OffsetValue);
			}
		}

		/// <summary>
		/// Gets the description of the failed verification action
		/// </summary>
		protected override string FailureMessage
		{
			get { return String.Format(@"{0}: '{1}' '{2}' verification failed.", "RadToolTip", OffsetType, CompareType); }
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

			// -1 marks an offset type that was not read; a step expecting -1 for such a type would
			// still pass.
			int offset = -1;

			switch (OffsetType)
			{
				case ToolTipOffsetType.OffsetX:
					offset = toolTip.OffsetX;
					break;
				case ToolTipOffsetType.OffsetY :
					offset = toolTip.OffsetY;
					break;
			}

            // The key "Offset" must match the one Verify reads.
            dataStore.Add("Offset", offset);
		}

		/// <summary>
		/// Verify Offset by reading ToolTip Offset (OffsetX, OffsetY) from Datastore and compare.
		/// </summary>
		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
			int expected = this.offset;
            int actual = dataStore.GetValue<int>("Offset");

			// The live offset is compared against the expected offset using the chosen CompareType.
			return new VerificationResult(ArtOfTest.Common.CompareUtils.NumberCompare(actual, expected, CompareType), FailureMessage);
		}

		/// <summary>
		/// Descriptor Quick Tasks
		/// </summary>
		/// <returns></returns>
		public override IQuickTask[] GetQuickTasks()
		{
			return new IQuickTask[0];
		}

		/// <summary>
		/// Method that generates descriptor C# code.
		/// </summary>
		public override void ToCode()
		{
            // Passes the property name "OffsetValue" as a string, unlike the dimensions step,
            // which passes the value itself.
            ToCode(typeof(RadToolTip), OffsetType.ToString(), "OffsetValue");
		}

        /// <summary>
        /// Extended Editor Info
        /// </summary>
        /// <param name="valueStore"></param>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            // Do nothing
        }

        /// <summary>
        /// Parameter Changed event handler
        /// </summary>
        /// <param name="param"></param>
        /// <param name="context"></param>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // Skips the live-control reads when no live descriptor is attached, because
            // ControlElement is needed below.
            if (!context.HasLiveDescriptor)
                return;

            if (param.Property.Name == "OffsetType")
            {
                RadToolTip toolTip = this.ControlElement.As<RadToolTip>();

                // Writes the current CompareType back into the sentence so it stays in step with
                // the refilled OffsetValue.
                context.Params["CompareType"].Value = this.CompareType;

                // Prefills OffsetValue with the live offset for the chosen axis.
                switch ((ToolTipOffsetType)param.Value)
                {
                    case ToolTipOffsetType.OffsetX:
                        context.Params["OffsetValue"].Value = toolTip.OffsetX;
                        break;
                    case ToolTipOffsetType.OffsetY:
                        context.Params["OffsetValue"].Value = toolTip.OffsetY;
                        break;
                }
            }
        }

        /// <summary>
        /// Called when Sentence is loaded from AutomationSBuilder
        /// </summary>
        /// <param name="context"></param>
        public void OnSentenceLoad(Sentence context)
        {
            // Do nothing
        }
		#endregion Public Methods	
	}
	#endregion ToolTipOffsetValuesVerificationDescriptor
}
