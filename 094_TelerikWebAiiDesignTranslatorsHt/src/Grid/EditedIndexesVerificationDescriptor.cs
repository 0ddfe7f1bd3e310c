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
    /// Descriptor class to support verification of grid's edited indexes.
    /// </summary>
    [Serializable]
    [DataContract(Name = "EditedIndexesVerificationDescriptor")]
    public class EditedIndexesVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        // stores the edited indexes
        private IndexesCollection editedIndexes;

        #region Constructor(s)
        /// <summary>
        /// Edited indexes verification constructor.
        /// </summary>
        /// <param name="gridTable">The GridTableView element.</param>
        /// <param name="editedIndexes">The edited indexes value to verify.</param>
        public EditedIndexesVerificationDescriptor(Element gridTable, IndexesCollection editedIndexes) : base("RadGridTable", gridTable)
        {
            // The collection is held by reference and is not copied.
            this.editedIndexes = editedIndexes;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(GridTableView));
        }

		/// <summary>
		/// Edited indexes verification default constructor.
		/// </summary>
        public EditedIndexesVerificationDescriptor() : base("RadGridTable") { this.TargetsCustomControlTypes.Add(ControlName, typeof(GridTableView)); }

        #endregion

        #region Properties
        /// <summary>
        /// Gets and sets the edited indexes.
        /// </summary>
        [SentenceParam("", IsExtractedValue = true)]
        [DataMember(Name = "EditedIndexes")]
        [Description("The indexes of the edited items")]
        [Category("Behavior")]
        public IndexesCollection EditedIndexes
        {
            get { return this.editedIndexes; }
            set { this.editedIndexes = value; OnPropertyChanged("EditedIndexes"); }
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
                
                // Throws when EditedIndexes is null. Example: Count 2 gives "edited indexes are";
                // Count 0 or 1 gives "edited index is".
                string plural = EditedIndexes.Count > 1 ? "es are" : " is";
 
                if (this.StepType == AutomationDescriptorType.Extraction)

                    return String.Format("edited index{0} {1}", 
                                         plural, EditedIndexes.ConvertToString());

                // For IsNot the format inserts " not" after the verb, as in "edited indexes are
                // not '1,3'."; the exact index text comes from ConvertToString.
                return String.Format("edited index{0} {1} '{2}'.",
                                        plural, 
                                        ((IsOrIsNot == SimpleBooleanLogic.Is) 
                                                          ? String.Empty 
                                                          : " not"), 
                                        EditedIndexes.ConvertToString());
            
            }
        }

        /// <summary>
        /// Gets the error message upon failing verification.
        /// </summary>
        protected override string FailureMessage
        {
            get { return String.Format("RadGridTable: edited indexes verification failed"); }
        }
        #endregion // Properties
        #endregion 

        #region Methods

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditedIndexesQuickTask() };
        }

        #region ExtractData_Verify_ToCode
        /// <summary>
        /// Method to support extraction.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The extracted collection is read back under the same "EditedIndexes" key in Verify.
            dataStore.Add("EditedIndexes", this.ControlElement.As<GridTableView>().EditedIndexes);
        }

        /// <summary>
        /// Method to support verification.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            IndexesCollection actual = dataStore.GetValue<IndexesCollection>("EditedIndexes");
            IndexesCollection expected = this.EditedIndexes;

            // Collections are compared through their string forms, so equal strings count as a
            // match. A null actual or expected collection throws here.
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
            CodeSnippetExpression value = new CodeSnippetExpression(this.EditedIndexes.InitializeCodeExpression());

            // The generated code calls the Matches method of the EditedIndexes property with the
            // initialized collection, instead of comparing the property value directly.
            base.ToCodeBoolMethod (typeof(GridTableView), "EditedIndexes", "Matches", value);
        }

        #endregion // Extraction/Verify methods
        #endregion
    }	
}
