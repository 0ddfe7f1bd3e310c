using System;
using System.ComponentModel;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    /// <summary>
    /// Descriptor class used to create and generate code for new testing steps.
    /// In this class you decide the Sentence
    /// etc.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name = "PivotGridFieldSortOrderVerificationDescriptor")]
    public class PivotGridFieldSortOrderVerificationDescriptor : IsOrIsNotVerificationDescriptor
	{
        #region Properties

		/// <summary>
		/// Expected sort order. IsOrIsNot decides whether matching it passes or fails.
		/// </summary>
		private PivotGridFieldSortOrderType sortOrder;
#endregion

        #region Constructor
        /// <summary>
        /// Contructor that takes on the required params. This can be used to create a descriptor
        /// instance that allows further customization.
        /// </summary>
        public PivotGridFieldSortOrderVerificationDescriptor(Element field, PivotGridFieldSortOrderType sortOrder)
            : base("RadPivotField", field)
		{
			this.sortOrder = sortOrder;

            // Maps ControlName to PivotGridField so ControlElement.As<PivotGridField>() can
            // resolve the field. Both constructors register it.
            TargetsCustomControlTypes.Add(ControlName, typeof(PivotGridField));
        }

        /// <summary>
        /// Default Contructor that might be used for deserialization or in advanced
        /// descriptor creation cases.
        /// </summary>
        public PivotGridFieldSortOrderVerificationDescriptor()
            : base("RadPivotField")
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(PivotGridField));
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets/Sets the PivotGrid field sort order
        /// </summary>
        [Category("Behavior")]
        [Description("The PivotGrid field sort order.")]
        [DataDriven]
        [SentenceParam("sort order?", IsExtractedValue = true)]
        [System.Runtime.Serialization.DataMember(Name = "SortOrder")]
        public PivotGridFieldSortOrderType SortOrder
		{
			get { return sortOrder; }
			set
			{
				sortOrder = value;
				OnPropertyChanged("SortOrder");
			}
		}
		#endregion

		#region Abstract members Implementation

		protected override string Description
		{
			get
			{
                if (StepType == AutomationDescriptorType.Wait)
                    return String.Format("Field sort order.");
                else
                    return String.Format("Field sort order {0} {1}.",
                        IsOrIsNot.ToString(), SortOrder.ToString());
			}
		}

		protected override string FailureMessage
		{
			get
			{
                // The failure text names the expected sort order, not the live one.
                return string.Format("RadPivotField: sort order {0} verification failed"
                    , SortOrder.ToString());
			}
		}

		public override IQuickTask[] GetQuickTasks()
		{
            return new IQuickTask[]{new PivotGridFieldSortOrderQuickTask()};
		}

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            PivotGridField pivotGridField = ControlElement.As<PivotGridField>();

            // Get the actual from the live control
            dataStore.Add("SortOrder", pivotGridField.SortOrder.ToString());
        }

		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
            // Get the actual
            string actual = dataStore.GetValue<string>("SortOrder");

            // Get the expected
            string expected = BindData<string>("SortOrder");

            return GenerateVerificationResult(actual, expected);
		}

		public override void ToCode()
		{
            // Generated code compares SortOrder against the PivotGridFieldSortOrderType value
            // chosen here.
            ToCode(typeof(PivotGridField), "SortOrder", typeof(PivotGridFieldSortOrderType), SortOrder);
		}

        #endregion
    }
}
