/*
 * Verifies the type of a pivot grid column header cell. ExtractData reads the live cell's
 * HeaderCellType and stores it as text. Verify compares that text with the expected
 * HeaderCellType, with whitespace removed from both. While the step sentence is edited,
 * OnSentenceLoad fills in the cell's current type, and OnParameterChanged sets IsOrIsNot to match
 * the live cell. RowIndex and CellIndex only label the step text and failure message; the cell
 * itself is the element handed to the base constructor.
 */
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
	[Sentence("Cell Type", "Cell Type {IsOrIsNot} {HeaderCellType}")]
    [System.Runtime.Serialization.DataContract(Name = "PivotGridColumnHeaderCellTypeVerificationDescriptor")]
    public class PivotGridColumnHeaderCellTypeVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
	{
        #region Properties

		/// <summary>
		/// The expected type. Verify compares it as text, so its enum name is what must match the
		/// value stored by ExtractData.
		/// </summary>
		private PivotGridHeaderCellType cellType;
        private int rowIndex;
        private int cellIndex;
		#endregion

        #region Constructor
        /// <summary>
        /// Contructor that takes on the required params. This can be used to create a descriptor
        /// instance that allows further customization.
        /// </summary>
        public PivotGridColumnHeaderCellTypeVerificationDescriptor(Element cell, int rowIndex, int cellIndex, PivotGridHeaderCellType cellType)
            : base("RadPivotGridColumnHeader", cell)
		{
            // These indexes are used only in Description and FailureMessage. They do not locate
            // the cell.
            this.rowIndex = rowIndex;
            this.cellIndex = cellIndex;
            this.cellType = cellType;

            TargetsCustomControlTypes.Add(ControlName, typeof(PivotGridColumnHeaderCell));

            // Shows the indexes as read-only for steps built from a live cell. The default
            // constructor does not set these flags.
            base.DynamicReadOnlyProperties["RowIndex"] = true;
            base.DynamicReadOnlyProperties["CellIndex"] = true;
        }

        /// <summary>
        /// Default Contructor that might be used for deserialization or in advanced
        /// descriptor creation cases.
        /// </summary>
        public PivotGridColumnHeaderCellTypeVerificationDescriptor()
            : base("RadPivotGridColumnHeader")
        {
            // Registers the same wrapper type as the other constructor, so descriptors made by
            // deserialization resolve ControlName the same way.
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
        /// Gets/Sets the expected header cell type.
        /// </summary>
        [Category("Behavior")]
        [Description("The PivotGrid header cell type.")]
        [DataDriven]
        [SentenceParam("type?", IsExtractedValue = true)]
        [System.Runtime.Serialization.DataMember(Name = "HeaderCellType")]
        public PivotGridHeaderCellType HeaderCellType
		{
			get { return cellType; }
			set
			{
				cellType = value;
				OnPropertyChanged("HeaderCellType");
			}
		}
		#endregion

		#region Abstract members Implementation

		protected override string Description
		{
			get
			{
                // Wait steps leave out the comparison. For example, row 0, cell 2 gives
                // "ColumnHeader cell [0,2] type".
                if (StepType == AutomationDescriptorType.Wait)
                    return String.Format("ColumnHeader cell [{0},{1}] type", RowIndex, CellIndex);
                else
                    return String.Format("ColumnHeader cell [{0},{1}] type '{2}' '{3}'.",
                        RowIndex, CellIndex, IsOrIsNot.ToString(), HeaderCellType.ToString());
			}
		}

		protected override string FailureMessage
		{
			get
			{
				return string.Format("RadPivotGridColumnHeader: cell [{0},{1}] cell type verification failed",
                    RowIndex, CellIndex);
			}
		}

		public override IQuickTask[] GetQuickTasks()
		{
            return new IQuickTask[] { new PivotGridColumnHeaderCellTypeQuickTask() };
		}

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The actual value is stored as a string under the "CellType" key. Verify reads the
            // same key, so both must change together.
            PivotGridColumnHeaderCell columnCell = ControlElement.As<PivotGridColumnHeaderCell>();

            // Get the actual from the live control
            dataStore.Add("CellType", columnCell.HeaderCellType.ToString());
        }

		/// <summary>
		/// The expected value comes through BindData from HeaderCellType, so a data-driven run can
		/// supply it as text instead of the enum.
		/// </summary>
		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
            // Get the actual
            string actual = dataStore.GetValue<string>("CellType");

            // Get the expected
            string expected = BindData<string>("HeaderCellType");

            // Whitespace is stripped from both sides first. A data-driven expected value with
            // stray spaces still matches the enum name stored by ExtractData.
            return GenerateVerificationResult(CommonHelper.RemoveWhiteSpaces(actual), CommonHelper.RemoveWhiteSpaces(expected));
		}

		public override void ToCode()
		{
            // Passes the enum type and the current HeaderCellType value along with the property
            // name.
            ToCode(typeof(PivotGridColumnHeaderCell), "HeaderCellType", typeof(PivotGridHeaderCellType), HeaderCellType);
		}

        #endregion

        #region IExtendedParamEditorInfo Members

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // Alter the IsOrIsNot param default value based on the value of the HeaderCellType parameter
            if (context.HasLiveDescriptor && param.Property.Name == "HeaderCellType")
            {
                PivotGridColumnHeaderCell columnCell = ControlElement.As<PivotGridColumnHeaderCell>();
                // If the live cell's type equals the newly chosen value, IsOrIsNot becomes Is;
                // otherwise it becomes IsNot. This way the default sentence describes the cell's
                // current state.
                context.Params["IsOrIsNot"].Value = columnCell.HeaderCellType == (PivotGridHeaderCellType)param.Value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            }
        }

        public void OnSentenceLoad(Sentence context)
        {
            // Fills in the value only when none is set, so a value already in the sentence is
            // kept. A live descriptor is needed because ControlElement must reach the real cell.
            if (context.HasLiveDescriptor && !context.Params["HeaderCellType"].IsSet)
            {
                PivotGridColumnHeaderCell columnCell = ControlElement.As<PivotGridColumnHeaderCell>();
                context.Params["HeaderCellType"].Value = columnCell.HeaderCellType;
            }
        }

        #endregion
    }
}
