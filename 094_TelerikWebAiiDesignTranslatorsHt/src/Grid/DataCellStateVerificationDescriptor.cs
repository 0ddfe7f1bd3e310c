namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    using System;
    using System.CodeDom;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using System.ComponentModel.Design;

    using ArtOfTest.WebAii.Core;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;

    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;
    
    /// <summary>
    /// Provides a verification for the Grid cell state.
    /// </summary>
    [Serializable]
    [DataContract(Name = "DataCellStateVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    [Sentence("Grid DataCell State", "Cell {IsOrIsNot} {CellState}")]
    public class DataCellStateVerificationDescriptor : IsOrIsNotVerificationDescriptor,
        IExtendedParamEditorInfo
    {
        /// <summary>
        /// Initializes a new instance of <c>DataCellStateVerificationDescriptor</c> class.
        /// </summary>
        /// <param name="tableCell">The Grid table element.</param>
        /// <param name="rowIndex">The cell row index.</param>
        /// <param name="cellIndex">The cell index in its row.</param>
        /// <param name="stateValue">Whether the cell is/is not in the given state.</param>
        /// <param name="stateType">The cell state to verify.</param>
        public DataCellStateVerificationDescriptor(Element tableCell, int rowIndex, int cellIndex,
            bool stateValue, GridDataCellStateType stateType)
            : base("RadGridDataCell", tableCell)
        {
            // A true stateValue becomes Is and a false one becomes IsNot.
            this.rowIndex = rowIndex;
            this.cellIndex = cellIndex;
            this.IsOrIsNot = stateValue ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.state = stateType;

            // Maps ControlName to GridDataCell for extraction and generated code.
            TargetsCustomControlTypes.Add(ControlName, typeof(GridDataCell));

            // Only this constructor marks the indices as dynamically read-only. The parameterless
            // constructor leaves DynamicReadOnlyProperties untouched.
            DynamicReadOnlyProperties["RowIndex"] = true;
            DynamicReadOnlyProperties["CellIndex"] = true;
        }

        /// <summary>
        /// Initializes a new instance of <c>DataCellStateVerificationDescriptor</c> class.
        /// </summary>
        public DataCellStateVerificationDescriptor() : base("RadGridDataCell")
        {
            // Even without an element, the control name still resolves to GridDataCell.
            TargetsCustomControlTypes.Add(ControlName, typeof(GridDataCell));
        }

        #region Properties

        /// <summary>
        /// Gets the cell row index.
        /// </summary>
        [ReadOnly(true)]
        [Category("Behavior")]
        [Description("The table cell row index.")]
        [DataMember(Name = "RowIndex")]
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
        /// Gets the cell index in its row.
        /// </summary>
        [ReadOnly(true)]
        [Category("Behavior")]
        [Description("The table cell index in its row.")]
        [DataMember(Name = "CellIndex")]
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
        /// Gets or sets the Grid cell state.
        /// </summary>
        [SentenceParam("state?")]
        [Category("Behavior")]
        [Description("The Grid data cell state.")]
        [DataMember(Name = "CellState")]
        public GridDataCellStateType CellState
        {
            get { return state; }
            set
            {
                state = value;
                OnPropertyChanged("CellState");
            }
        }
   
        /// <summary>
        /// Gets the verification description.
        /// </summary>
        protected override string Description
        {
            get
            {
                // An extraction step names only the value read. Row 2, cell 5 gives "cell [2,5]
                // state", while a check gives "cell [2,5] text is Selected.".
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("cell [{0},{1}] state",
                        RowIndex, CellIndex);
                }

                return string.Format("cell [{0},{1}] text {2} {3}.",
                    RowIndex, CellIndex,
                    IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",
                    CellState.ToString());
            }
        }

        /// <summary>
        /// Gets the default failure message.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                return string.Format(
                    "RadGridDataCell: cell [{0},{1}] state verification failed.",
                    RowIndex, CellIndex);
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Gets a collection of quick tasks defined for this descriptor.
        /// </summary>
        /// <returns>An array of quick tasks.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new GridDataCellSelectedQuickTask() };
        }

        /// <summary>
        /// Extracts the state verification value for the Grid data cell.
        /// </summary>
        /// <param name="targetHost">The automation host that performs the data extraction.</param>
        /// <param name="dataStore">Contains the extracted values.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Only the Selected state adds a "CellState" entry to the store. Any other state adds
            // nothing here.
            GridDataCell cell = ControlElement.As<GridDataCell>();

            switch (CellState)
            {
                case GridDataCellStateType.Selected:
                    dataStore.Add("CellState", cell.Selected);
                    break;
            }
        }

        /// <summary>
        /// Performs the verification.
        /// </summary>
        /// <param name="dataStore">Contains the verification values.</param>
        /// <returns>
        /// A verification result which indicates if the verification passes or fails.
        /// </returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The check passes when the live state matches the expectation. For example, IsNot on
            // an unselected cell passes.
            bool expectedState = IsOrIsNot == SimpleBooleanLogic.Is;
            bool actualState = dataStore.GetValue<bool>("CellState");

            return new VerificationResult(actualState == expectedState, FailureMessage);
        }

        /// <summary>
        /// Generates code for the verification.
        /// </summary>
        public override void ToCode()
        {
            // Generated code always reads GridDataCell.Selected, whatever CellState holds.
            ToCode(typeof(GridDataCell), "Selected");
        }

        #endregion

        #region IExtendedParamEditorInfo Members

        /// <summary>
        /// Gets extended editor information for the 'predefined value' parameter.
        /// </summary>
        /// <param name="valueStore">The <c>DescriptorValueStore</c> instance whose extended information to generate.</param>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        /// <summary>
        /// Handles the paramete value change event
        /// </summary>
        /// <param name="param">The changed param</param>
        /// <param name="context">The containing sentence</param>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // Ignore the call if the dynamic load failed
            if (context.HasLiveDescriptor && param.Property.Name == "CellState")
            {
                // Picking a state presets IsOrIsNot from the live cell, so the default sentence
                // matches the current page.
                GridDataCell cell = ControlElement.As<GridDataCell>();

                switch ((GridDataCellStateType)param.Value)
                {
                    case GridDataCellStateType.Selected:
                        context.Params["IsOrIsNot"].Value = cell.Selected ?
                            SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
                        break;
                }
            }
        }

        /// <summary>
        /// Handles the sentence load event
        /// </summary>
        /// <param name="context">The containing sentence</param>
        public void OnSentenceLoad(Sentence context)
        {
            // Ignore the call if the dynamic load failed
            if (context.HasLiveDescriptor && !context.Params["CellState"].IsSet)
            {
                // Runs only on first load, before CellState is set. It refreshes the indices from
                // the live cell and copies CellState into the sentence parameter.
                GridDataCell cell = ControlElement.As<GridDataCell>();

                // ParentItemIndex is used as the row index, the same as in
                // GridDataCellSelectedQuickTask.
                RowIndex = cell.ParentItemIndex;
                CellIndex = cell.CellIndex;
                context.Params["CellState"].Value = CellState;
            }
        }

        #endregion

        #region Fields

        private int rowIndex;
        private int cellIndex;
        private GridDataCellStateType state;

        #endregion
    }
}
