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
	/// Descriptor class to support verification of grid's expanded indexes.
	/// </summary>
	[Serializable]
	[DataContract(Name = "ExpandedIndexesVerificationDescriptor")]
	public class ExpandedIndexesVerificationDescriptor : IsOrIsNotVerificationDescriptor
	{
        // stores the expanded indexes
        private IndexesCollection expandedIndexes;

		#region Constructor(s)
		/// <summary>
		/// Expanded indexes verification constructor.
		/// </summary>
		/// <param name="gridTable">The GridTableView element.</param>
		/// <param name="expandedIndexes">The expanded indexes value to verify.</param>
		public ExpandedIndexesVerificationDescriptor(Element gridTable, IndexesCollection expandedIndexes) : base("RadGridTable", gridTable)
		{
            // Kept by reference, so later changes to the passed collection also change the
            // expected value.
            this.expandedIndexes = expandedIndexes;
			this.TargetsCustomControlTypes.Add(ControlName, typeof(GridTableView));
		}

		/// <summary>
		/// Expanded indexes verification default constructor.
		/// </summary>
		public ExpandedIndexesVerificationDescriptor() : base("RadGridTable") { this.TargetsCustomControlTypes.Add(ControlName, typeof(GridTableView)); }

		#endregion

		#region Properties
        /// <summary>
        /// Gets and sets the expanded indexes.
        /// </summary>
        [DataMember(Name = "ExpandedIndexes")]
        [SentenceParam("", IsExtractedValue = true)]
        [Description("The indexes of the expanded items")]
        [Category("Behavior")]
        public IndexesCollection ExpandedIndexes
        {
            get { return this.expandedIndexes; }
            set { this.expandedIndexes = value; OnPropertyChanged("ExpandedIndexes"); }
        }


		public override bool SupportsExtraction
		{
			get { return true; }
		}
		#region CommonVerificationDescriptor Members

		/// <summary>
		/// Gets the description of this descriptor.
		/// </summary>
		protected override string Description
		{
			get
			{
				
                // Throws on a null collection; a Count greater than 1 selects the plural wording
                // "expanded indexes are".
                string plural = ExpandedIndexes.Count > 1 ? "es are" : " is";
 
				if (this.StepType == AutomationDescriptorType.Extraction)

					return String.Format("expanded index{0} {1}", 
                                         plural, ExpandedIndexes.ConvertToString());

				// IsNot inserts " not", for example "expanded indexes are not '0,2'.".
				return String.Format("expanded index{0} {1} '{2}'.", 
                                        plural, 
                                        ((IsOrIsNot == SimpleBooleanLogic.Is) 
                                                          ? String.Empty 
                                                          : " not"), 
                                        ExpandedIndexes.ConvertToString());
			}
		}

		/// <summary>
		/// Gets the error message upon failing verification.
		/// </summary>
		protected override string FailureMessage
		{
			get { return String.Format("RadGridTable: expanded indexes verification failed"); }
		}
		#endregion // Properties
		#endregion 

		#region Methods
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ExpandedIndexesQuickTask() };
        }

		#region ExtractData_Verify_ToCode
		/// <summary>
		/// Method to support extraction.
		/// </summary>
		public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
		{
            // The "ExpandedIndexes" key must match the key read in Verify.
            dataStore.Add("ExpandedIndexes", this.ControlElement.As<GridTableView>().ExpandedIndexes);
		}

		/// <summary>
		/// Method to support verification.
		/// </summary>
		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
            IndexesCollection actual = dataStore.GetValue<IndexesCollection>("ExpandedIndexes");
            IndexesCollection expected = this.ExpandedIndexes;

			// Compared by string form, so any two collections that render to the same text are
			// treated as equal; null on either side throws.
			return GenerateVerificationResult(actual.ConvertToString(), expected.ConvertToString());
		}

		/// <summary>
		/// Translate the verification descriptor into code.
		/// </summary>
		public override void ToCode()
		{			
			// the expected is a property and is of type private
			// we need to use the set and get methods

			// setup the value of collection
			CodeSnippetExpression value = new CodeSnippetExpression(this.ExpandedIndexes.InitializeCodeExpression());

			// The generated assert calls ExpandedIndexes.Matches(value) on the GridTableView.
			base.ToCodeBoolMethod (typeof(GridTableView), "ExpandedIndexes", "Matches", value);
		}

		#endregion // Extraction/Verify methods
		#endregion
    }
}
