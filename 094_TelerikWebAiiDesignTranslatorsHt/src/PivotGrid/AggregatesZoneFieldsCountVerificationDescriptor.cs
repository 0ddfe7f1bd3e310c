using System;
using System.ComponentModel;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    /// <summary>
    /// Descriptor class used to create and generate code for new testing steps.
    /// In this class you decide the Sentence
    /// etc.
    /// </summary>
	[Serializable]
	[Sentence("FieldsCount", "AggregatesZone fields count {CompareType} {FieldsCount}")]
    [System.Runtime.Serialization.DataContract(Name = "AggregatesZoneFieldsCountVerificationDescriptor")]
    public class AggregatesZoneFieldsCountVerificationDescriptor : NumberComparerVerificationDescriptor, IExtendedParamEditorInfo
	{
		/// <summary>
		/// Expected fields count. It is persisted under the data member name FieldsCount, not under
		/// the field name.
		/// </summary>
		private int count;

		#region Constructor
        /// <summary>
        /// Contructor that takes on the required params. This can be used to create a descriptor
        /// instance that allows further customization.
        /// </summary>
        public AggregatesZoneFieldsCountVerificationDescriptor(Element aggregatesZone, int count)
            : base("RadPivotGridAggregatesZone", aggregatesZone)
		{
			this.count = count;
            // Maps ControlName to the typed wrapper so
            // ControlElement.As<PivotGridAggregatesZone>() can resolve the zone. Both constructors
            // register it, so a deserialized instance gets the mapping too.
            TargetsCustomControlTypes.Add(ControlName, typeof(PivotGridAggregatesZone));
		}

        /// <summary>
        /// Default Contructor that might be used for deserialization or in advanced
        /// descriptor creation cases.
        /// </summary>
        public AggregatesZoneFieldsCountVerificationDescriptor()
            : base("RadPivotGridAggregatesZone")
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(PivotGridAggregatesZone));
        }
        #endregion

		#region Public Properties

		/// <summary>
		/// Gets/Sets the expected fields count.
		/// </summary>
		[Category("Behavior")]
		[Description("The fields count.")]
		[DataDriven]
		[SentenceParam("count?", IsExtractedValue = true)]
        [System.Runtime.Serialization.DataMember(Name = "FieldsCount")]
		public int FieldsCount
		{
			get { return count; }
			set
			{
				count = value;
				// Notifies the sentence and property editors, which show this value as the
				// {FieldsCount} parameter.
				OnPropertyChanged("FieldsCount");
			}
		}
		#endregion

		#region Abstract members Implementation

		protected override string Description
		{
			get
			{
                // A wait step's text leaves out the comparison and the expected count. Every other
                // step type shows both.
                if (StepType == AutomationDescriptorType.Wait)
                    return String.Format("AggregatesZone fields count");
                else
                    return String.Format("AggregatesZone fields count '{0}' '{1}'.",
                        CompareType.ToString(), FieldsCount);
			}
		}

		protected override string FailureMessage
		{
			get
			{
                return string.Format("RadPivotGridAggregatesZone: fields count '{0}' verification failed"
                    , CompareType);
			}
		}

        /// <summary>
        /// Reads from the live control. Verify uses only the stored value, so the key "FieldsCount"
        /// must match in both methods.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            PivotGridAggregatesZone pivotGridControl = ControlElement.As<PivotGridAggregatesZone>();

            // Get the actual from the live control
            dataStore.Add("FieldsCount", pivotGridControl.FieldsCount);
        }

		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
            // Get the actual
            int actual = dataStore.GetValue<int>("FieldsCount");

            // Get the expected
            int expected = BindData<int>("FieldsCount");

            return GenerateVerificationResult(actual, expected);
		}

		public override IQuickTask[] GetQuickTasks()
		{
            return new IQuickTask[] { new AggregatesZoneFieldsCountQuickTask() };
		}

		public override void ToCode()
		{
            // Generated code reads FieldsCount from PivotGridAggregatesZone and compares it with
            // this descriptor's FieldsCount property.
            ToCode(typeof(PivotGridAggregatesZone), "FieldsCount", "FieldsCount");
		}

        #endregion

        #region IExtendedParamEditorInfo Members

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        /// <summary>
        /// Fills the sentence with the live count every time it loads. Any value already in the
        /// parameter is overwritten.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            PivotGridAggregatesZone pivotGridControl = ControlElement.As<PivotGridAggregatesZone>();

            context.Params["FieldsCount"].Value = pivotGridControl.FieldsCount;
        }

        #endregion
    }
}
