/*
 * Checks one chosen dimension of a RadPane against an expected integer using the numeric compare
 * type from the base class. DimensionType picks which of six pane properties ExtractData reads and
 * stores under "DimensionValue". Verify then reads that entry back and compares it with the
 * dimensionValue field, so extraction must run on the same store before verification. In the
 * sentence editor, OnParameterChanged refills the DimensionValue parameter from the live pane
 * whenever the dimension type changes.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Splitter
{
	/// <summary>
	/// Implementation of the line-of-code-to-translate descriptor, for
	/// assertion on controls that derive from :<see cref="RadPane"/>.
	/// It validates the pane dimensions (width, height etc.)
	/// </summary>
	[DataContract(Name = "PaneDimensionsVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSplitter")]
	[Sentence("Splitter pane dimensions", "Verify pane {DimensionType} {CompareType} {DimensionValue}")]
	[Serializable]
	public class PaneDimensionsVerificationDescriptor : NumberComparerVerificationDescriptor, IExtendedParamEditorInfo
	{
		#region Data Members ...

		/// <summary>
		/// type selects the measurement read by ExtractData and named by ToCode; dimensionValue is
		/// the expected number that Verify compares against.
		/// </summary>
		private RadPaneDimensionType type;
		private int dimensionValue;

		#endregion

		#region Public Constructors ...

		/// <summary>
		/// Ctor.
		/// </summary>
		public PaneDimensionsVerificationDescriptor()
			: base("RadSplitterPane")
		{
			// The control type is registered here too, so a descriptor built without an element
			// targets RadPane just as one built from an element does.
			TargetsCustomControlTypes.Add(ControlName, typeof(RadPane));
		}

		/// <summary>
		/// Ctor that accepts object to use with descriptor
		/// </summary>
		/// <param name="radPane">The wrapping <see cref="Element"/> of the <see cref="RadPane"/> or derived.</param>
		/// <param name="type">The dimension type</param>
		/// <param name="value">The value compared against.</param>
		public PaneDimensionsVerificationDescriptor(Element radPane, RadPaneDimensionType type, int value)
			: base("RadSplitterPane", radPane)
		{
			this.type = type;
			this.dimensionValue = value;
			TargetsCustomControlTypes.Add(ControlName, typeof(RadPane));
		}

		#endregion

		#region Semantics ...

		/// <summary>
		///  <see cref="RadPaneDimensionType"/>: Speicfy the RadPane dimension type to check
		/// </summary>
		[Description("The pane dimension type.")]
		[Category("Behavior")]
		[SentenceParam("type?", IsExtractedValue = true)]
		[DataDriven()]
		[DataMember()]
		public RadPaneDimensionType DimensionType
		{
			get { return type; }
			set
			{
				type = value;
				// The name passed must match the property name exactly, or listeners watching for
				// this property will not see the change.
				OnPropertyChanged("DimensionType");
			}
		}


		/// <summary>
		/// <see cref="Int32"/>: Specify the pane dimension value.
		///	</summary>
		[Category("Behavior")]
		[Description("The pane dimension value.")]
		[SentenceParam("value?", IsExtractedValue = true)]
		[DataDriven()]
		[DataMember()]
		public int DimensionValue
		{
			get { return dimensionValue; }
			set
			{
				dimensionValue = value;
				OnPropertyChanged("DimensionValue");
			}
		}

		#endregion

		#region Base Descriptor Overrides ...

		/// <summary>
		/// Describe the verification.
		/// </summary>
		protected override string Description
		{
			get
			{
				if (StepType == AutomationDescriptorType.Extraction)
				{
					// Extraction steps show only which measurement is read, such as "Width", with
					// no comparison or expected value.
					return DimensionType.ToString();
				}

				// The output is the dimension, compare type and expected value, each quoted and in
				// that order.
				return String.Format("'{0}' '{1}' '{2}'.", DimensionType, CompareType, DimensionValue);
			}
		}

		/// <summary>
		/// Report failure.
		/// </summary>
		protected override string FailureMessage
		{
			get
			{
				return String.Format("{0}: '{1}' '{2}' verification failed",
					"RadSplitterPane", DimensionType, CompareType);
			}
		}

		/// <inheritdoc cref="IDescriptor.ExtractData" />
		public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
			RadPane radControl = ControlElement.As<RadPane>();

			// If DimensionType matches none of the six cases, the 0 set here is what gets stored
			// and later compared.
			int dimension = 0;

			switch (DimensionType)
			{
				case RadPaneDimensionType.Width:
					dimension = radControl.Width;
					break;
				case RadPaneDimensionType.Height:
					dimension = radControl.Height;
					break;
				case RadPaneDimensionType.MinWidth:
					dimension = radControl.MinWidth;
					break;
				case RadPaneDimensionType.MinHeight:
					dimension = radControl.MinHeight;
					break;
				case RadPaneDimensionType.MaxWidth:
					dimension = radControl.MaxWidth;
					break;
				case RadPaneDimensionType.MaxHeight:
					dimension = radControl.MaxHeight;
					break;
			}
			// Verify reads this same key, so the two must be renamed together.
			dataStore.Add("DimensionValue", dimension);
		}


		/// <inheritdoc cref="IDescriptor.Verify" />
		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
			int expectedValue = this.dimensionValue;
			// The value extracted from the live pane is the first argument and the stored
			// expectation is the second.
			int actualValue = dataStore.GetValue<int>("DimensionValue");
			// The live value is compared against the expected value using the chosen CompareType.
			return new VerificationResult(CompareUtils.NumberCompare(actualValue, expectedValue, this.CompareType), this.FailureMessage);
		}


		/// <inheritdoc cref="IDescriptor.ToCode" />
		public override void ToCode()
		{
			// The member name comes from the current DimensionType, so generated code follows the
			// selected dimension rather than a fixed property.
			ToCode(typeof(RadPane), this.DimensionType.ToString(), "DimensionValue");
		}


		/// <inheritdoc cref="IQuickActivity.GetQuickTasks" />
		public override IQuickTask[] GetQuickTasks()
		{
			// There is one quick task for each of the six dimension types that ExtractData
			// handles.
			return new IQuickTask[]
			{
				new PaneWidthQuickTask(),
				new PaneHeightQuickTask(),
				new PaneMinWidthQuickTask(),
				new PaneMinHeightQuickTask(),
				new PaneMaxWidthQuickTask(),
				new PaneMaxHeightQuickTask()
			};
		}

		#endregion

		#region IExtendedParamEditorInfo Members

		/// <summary>
		/// Left empty because this descriptor supplies no extra editor data, but the interface
		/// requires the member.
		/// </summary>
		public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
		{

		}

		/// <summary>
		/// This acts only when a live descriptor exists and the DimensionType parameter changed. It
		/// copies the current CompareType into its parameter. It then switches on the newly chosen
		/// parameter value, not the DimensionType property, to prefill the expected value. For
		/// example, choosing MaxHeight on a pane whose MaxHeight is 400 sets DimensionValue to 400.
		/// </summary>
		public void OnParameterChanged(SentenceParam param, Sentence context)
		{
			if (context.HasLiveDescriptor)
			{
				if (param.Property.Name == "DimensionType")
				{
					RadPane targetedPane = this.ControlElement.As<RadPane>();

					context.Params["CompareType"].Value = CompareType;

					switch ((RadPaneDimensionType)param.Value)
					{
						case RadPaneDimensionType.Width:
							context.Params["DimensionValue"].Value = targetedPane.Width;
							break;
						case RadPaneDimensionType.Height:
							context.Params["DimensionValue"].Value = targetedPane.Height;
							break;
						case RadPaneDimensionType.MinWidth:
							context.Params["DimensionValue"].Value = targetedPane.MinWidth;
							break;
						case RadPaneDimensionType.MinHeight:
							context.Params["DimensionValue"].Value = targetedPane.MinHeight;
							break;
						case RadPaneDimensionType.MaxWidth:
							context.Params["DimensionValue"].Value = targetedPane.MaxWidth;
							break;
						case RadPaneDimensionType.MaxHeight:
							context.Params["DimensionValue"].Value = targetedPane.MaxHeight;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Left empty because nothing needs to run when the sentence loads.
		/// </summary>
		public void OnSentenceLoad(Sentence context)
		{

		}
		#endregion
	}
}
