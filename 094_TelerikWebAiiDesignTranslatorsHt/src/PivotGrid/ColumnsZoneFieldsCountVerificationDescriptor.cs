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
	[Sentence("FieldsCount", "ColumnsZone fields count {CompareType} {FieldsCount}")]
    [System.Runtime.Serialization.DataContract(Name = "ColumnsZoneFieldsCountVerificationDescriptor")]
    public class ColumnsZoneFieldsCountVerificationDescriptor : NumberComparerVerificationDescriptor, IExtendedParamEditorInfo
	{
		/// <summary>
		/// Expected fields count. It is persisted under the data member name FieldsCount.
		/// </summary>
		private int count;

		#region Constructor
        /// <summary>
        /// Contructor that takes on the required params. This can be used to create a descriptor
        /// instance that allows further customization.
        /// </summary>
        public ColumnsZoneFieldsCountVerificationDescriptor(Element columnsZone, int count)
            : base("RadPivotGridColumnsZone", columnsZone)
		{
			this.count = count;
            // Maps ControlName to PivotGridColumnsZone so ControlElement.As can resolve the zone.
            // Both constructors register it, so deserialized instances get the mapping too.
            TargetsCustomControlTypes.Add(ControlName, typeof(PivotGridColumnsZone));
		}

        /// <summary>
        /// Default Contructor that might be used for deserialization or in advanced
        /// descriptor creation cases.
        /// </summary>
        public ColumnsZoneFieldsCountVerificationDescriptor()
            : base("RadPivotGridColumnsZone")
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(PivotGridColumnsZone));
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
				OnPropertyChanged("FieldsCount");
			}
		}
		#endregion

		#region Abstract members Implementation

		protected override string Description
		{
			get
			{
                // A wait step's text leaves out the comparison and the expected count.
                if (StepType == AutomationDescriptorType.Wait)
                    return String.Format("ColumnsZone fields count");
                else
                    return String.Format("ColumnsZone fields count '{0}' '{1}'.",
                        CompareType.ToString(), FieldsCount);
			}
		}

		protected override string FailureMessage
		{
			get
			{
                return string.Format("RadPivotGridColumnsZone: fields count '{0}' verification failed"
                    , CompareType);
			}
		}

        /// <summary>
        /// The key "FieldsCount" must match the one read in Verify.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            PivotGridColumnsZone pivotGridControl = ControlElement.As<PivotGridColumnsZone>();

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
            return new IQuickTask[] { new ColumnsZoneFieldsCountQuickTask() };
		}

		public override void ToCode()
		{
            // Generated code reads FieldsCount from PivotGridColumnsZone and compares it with this
            // descriptor's FieldsCount.
            ToCode(typeof(PivotGridColumnsZone), "FieldsCount", "FieldsCount");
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
        /// Fills the sentence with the live count every time it loads, replacing whatever the
        /// parameter held.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            PivotGridColumnsZone pivotGridControl = ControlElement.As<PivotGridColumnsZone>();

            context.Params["FieldsCount"].Value = pivotGridControl.FieldsCount;
        }

        #endregion
    }
}
