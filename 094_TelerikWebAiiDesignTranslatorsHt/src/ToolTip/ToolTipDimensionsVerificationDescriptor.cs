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
	#region ToolTipDimensionsVerificationDescriptor
	/// <summary>
	/// Verification descriptor for ToolTip dimensions (Width, Height)
	/// </summary>
	[System.Serializable()]
	[System.Runtime.Serialization.DataContractAttribute(Name = "ToolTipDimensionsVerification",
		Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadToolTip")]
    [SentenceAttribute("Tooltip dimensions", "Verify tooltip {DimensionType} {IsOrIsNot} {Value}.")]
    public class ToolTipDimensionsVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
	{
		#region Fields
		/// <summary>
		/// Only Width and Height are read in ExtractData; any other value of this type leaves the
		/// extracted dimension at 0.
		/// </summary>
		private ToolTipDimensionType type;
		private int dimension;
		#endregion Fields

		#region Constructors
		/// <summary>
		/// Default Constructor
		/// </summary>
		public ToolTipDimensionsVerificationDescriptor()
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
		public ToolTipDimensionsVerificationDescriptor(Element toolTip, ToolTipDimensionType type, int value)
			: base(toolTip)
		{
			this.type = type;
			this.dimension = value;

			// This descriptor targets custom (client) controls of type RadToolTip
			//
			TargetsCustomControlTypes.Add(ControlName, typeof(RadToolTip));
		}
		#endregion Constructors

		#region Public Properties
		/// <summary>
		/// ToolTip dimension (width, height) value.
		/// </summary>
		[DataMember]
		[Category("Behavior")]
		[Description("ToolTip dimension (width, height) value.")]
        [SentenceParamAttribute("value?", IsExtractedValue = true)]
        [DataDriven]
        public int Value
		{
			get { return this.dimension; }
			set
			{
				this.dimension = value;
				this.OnPropertyChanged("Value");
			}
		}

		/// <summary>
		/// ToolTip dimension type.
		/// </summary>
		[DataMember]
		[Category("Behavior")]
		[Description("ToolTip dimension type.")]
        [SentenceParamAttribute("type?", IsExtractedValue = true)]
        [DataDriven]
        public ToolTipDimensionType DimensionType
		{
			get { return this.type; }
			set
			{
				this.type = value;
				this.OnPropertyChanged("DimensionType");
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
					return DimensionType.ToString();
				}

				// Gives, for example, "'Width' is '200'." for an IsOrIsNot of Is and a Value of
				// 200.
				return String.Format(@"'{0}' {1} '{2}'.", DimensionType, (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not", Value);
			}
		}

		/// <summary>
		/// Gets the description of the failed verification action
		/// </summary>
		protected override string FailureMessage
		{
			get { return String.Format(@"{0}: '{1}' verification failed.", "RadToolTip", DimensionType); }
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

			// Stays 0 when DimensionType is neither Width nor Height, so such a step passes only
			// when Value is 0.
			int dimension = 0;

			switch (DimensionType)
			{
				case ToolTipDimensionType.Width :
					dimension = toolTip.Width;
					break;
				case ToolTipDimensionType.Height :
					dimension = toolTip.Height;
					break;
			}

            // The key is "DimensionType" even though the stored value is the measured size; Verify
            // must read the same key.
            dataStore.Add("DimensionType", dimension);
		}

		/// <summary>
		/// Verify by reading ToolTip dimension (width, height) from Datastore and compare.
		/// </summary>
		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
			// IsOrIsNot decides whether equal or different values pass.
			int expected = this.dimension;
            int actual = dataStore.GetValue<int>("DimensionType");

			return new VerificationResult((actual == expected) == (IsOrIsNot == SimpleBooleanLogic.Is), FailureMessage);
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
            // Passes the enum name as a string together with the expected number, so renaming an
            // enum member changes the generated code.
            ToCode(typeof(RadToolTip), DimensionType.ToString(), Value);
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

            if (param.Property.Name == "DimensionType")
            {
                RadToolTip toolTip = this.ControlElement.As<RadToolTip>();

                // Writes the current IsOrIsNot back into the sentence so it stays in step with the
                // Value that is refilled below.
                context.Params["IsOrIsNot"].Value = this.IsOrIsNot;

                // Prefills Value with the live size for the newly chosen dimension, so the
                // recorded step starts out matching the page.
                switch ((ToolTipDimensionType)param.Value)
                {
                    case ToolTipDimensionType.Width:
                        context.Params["Value"].Value = toolTip.Width;
                        break;
                    case ToolTipDimensionType.Height:
                        context.Params["Value"].Value = toolTip.Height;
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
	#endregion ToolTipDimensionsVerificationDescriptor
}
