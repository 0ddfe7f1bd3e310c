using System;
using System.Collections.Generic;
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
	[Sentence("Cell Text", "ColumnHeader cell text {CompareType} {CellText}")]
    [System.Runtime.Serialization.DataContract(Name = "PivotGridColumnHeaderCellTextStringComparisonVerificationDescriptor")]
    public class PivotGridColumnHeaderCellTextStringComparisonVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
	{
        #region Properties

		/// <summary>
		/// Expected cell text, persisted as CellText.
		/// </summary>
		private string text;
        private int rowIndex;
        private int cellIndex;
		#endregion

        #region Constructor
        /// <summary>
        /// Contructor that takes on the required params. This can be used to create a descriptor
        /// instance that allows further customization.
        /// </summary>
        public PivotGridColumnHeaderCellTextStringComparisonVerificationDescriptor(Element cell, int rowIndex, int cellIndex, string text)
            : base("RadPivotGridColumnHeader", cell)
		{
            this.rowIndex = rowIndex;
            this.cellIndex = cellIndex;
			this.text = text;

            TargetsCustomControlTypes.Add(ControlName, typeof(PivotGridColumnHeaderCell));

            // The indices come from the recorded cell and are shown read-only in the editor.
            base.DynamicReadOnlyProperties["RowIndex"] = true;
            base.DynamicReadOnlyProperties["CellIndex"] = true;
		}

        /// <summary>
        /// Default Contructor that might be used for deserialization or in advanced
        /// descriptor creation cases.
        /// </summary>
        public PivotGridColumnHeaderCellTextStringComparisonVerificationDescriptor()
            : base("RadPivotGridColumnHeader")
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(PivotGridColumnHeaderCell));
        }
        #endregion

        #region Properties

        /// <summary>
        /// The row index of the cell
        /// </summary>
        [Category("Behavior")]
        [Description("The table cell row index.")]
        [ReadOnly(true)]
        [System.Runtime.Serialization.DataMember(Name = "RowIndex")]
        public int RowIndex
        {
            get { return rowIndex; }
            set
            {
                rowIndex = value;
                OnPropertyChanged("RowIndex");
            }
        }

        /// <summary>
        /// The cell index of the cell in its row.
        /// </summary>
        [Category("Behavior")]
        [Description("The table cell index in its row.")]
        [ReadOnly(true)]
        [System.Runtime.Serialization.DataMember(Name = "CellIndex")]
        public int CellIndex
        {
            get { return cellIndex; }
            set
            {
                cellIndex = value;
                OnPropertyChanged("CellIndex");
            }
        }

        /// <summary>
        /// Gets/Sets the expected cell text.
        /// </summary>
        [Category("Behavior")]
        [Description("The PivotGrid column header cell text.")]
        [DataDriven]
        [SentenceParam("text?", IsExtractedValue = true)]
        [System.Runtime.Serialization.DataMember(Name = "CellText")]
        public string CellText
		{
			get { return text; }
			set
			{
				text = value;
				OnPropertyChanged("CellText");
			}
		}
		#endregion

		#region Abstract members Implementation

		protected override string Description
		{
			get
			{
                if (StepType == AutomationDescriptorType.Wait)
                    return String.Format("ColumnHeader cell [{0},{1}] text", RowIndex, CellIndex);
                else
                    return String.Format("ColumnHeader cell [{0},{1}] text '{2}' '{3}'.",
                        RowIndex, CellIndex, CompareType.ToString(), CellText);
			}
		}

		protected override string FailureMessage
		{
			get
			{
				return string.Format("RadPivotGridColumnHeader: cell [{0},{1}] text verification failed",
                    RowIndex, CellIndex);
			}
		}

		public override IQuickTask[] GetQuickTasks()
		{
            return new IQuickTask[]{new PivotGridColumnHeaderCellTextQuickTask()};
		}

        /// <summary>
        /// The key "CellText" must match the one read in Verify.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore) 
        {
            PivotGridColumnHeaderCell columnCell = ControlElement.As<PivotGridColumnHeaderCell>();

            // Get the actual from the live control
            dataStore.Add("CellText", columnCell.CellText);
        }

		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
            // Get the actual
            string actual = dataStore.GetValue<string>("CellText");

            // Get the expected
            string expected = BindData<string>("CellText");

            // Whitespace is removed from both values before comparing, so text that differs only
            // in spacing or line breaks compares as equal.
            return GenerateVerificationResult(CommonHelper.RemoveWhiteSpaces(actual), CommonHelper.RemoveWhiteSpaces(expected));
		}

		public override void ToCode()
		{
            ToCode(typeof(PivotGridColumnHeaderCell), "CellText");
		}

        #endregion

        #region IExtendedParamEditorInfo Members

        /// <summary>
        /// Seeds the editor's suggestion list with the live text. It also refreshes the indices
        /// from the live cell, where RowIndex is taken from ParentItemIndex, the cell's row within
        /// its parent.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            // Get the header cell     
            PivotGridColumnHeaderCell columnCell = ControlElement.As<PivotGridColumnHeaderCell>();
            
            // Add the current text value to the an extended property
            List<string> values = new List<string>();
            values.Add(columnCell.CellText);
            valueStore.Add("CellText", values);

            // Set the Cell index and Row index
            CellIndex = columnCell.CellIndex;
            RowIndex = columnCell.ParentItemIndex;
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // Get all the header cells texts from the cached control
            if (context.HasLiveDescriptor && param.Property.Name == "CellText" && context.ExtendedEditParamInfo["CellText"] != null)
            {
                // This is the same list that GetExtendedEditorInfo stored, so added entries stay
                // available as suggestions for later edits.
                List<string> headerTexts = context.ExtendedEditParamInfo["CellText"] as List<string>;
                
                // Add the new text only if it's not already in the collection
                if (!headerTexts.Contains(context.Params["CellText"].Value.ToString()))
                {
                     headerTexts.Add(context.Params["CellText"].Value.ToString());
                }
            }
        }

        public void OnSentenceLoad(Sentence context)
        {
            // Pushes the descriptor's current comparison type into the sentence on load.
            context.Params["CompareType"].Value = CompareType;
        }

        #endregion
    }
}
