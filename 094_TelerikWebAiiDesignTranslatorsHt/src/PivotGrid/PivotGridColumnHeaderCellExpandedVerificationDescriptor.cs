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
    [System.Runtime.Serialization.DataContract(Name = "PivotGridColumnHeaderCellExpandedVerificationDescriptor")]
    public class PivotGridColumnHeaderCellExpandedVerificationDescriptor : IsOrIsNotVerificationDescriptor
	{
        #region Properties

        /// <summary>
        /// Row and cell indices are used only in the description and failure texts. The check
        /// itself reads the cell element passed to the constructor.
        /// </summary>
        private int rowIndex;
        private int cellIndex;

		#endregion

        #region Constructor
        /// <summary>
        /// Contructor that takes on the required params. This can be used to create a descriptor
        /// instance that allows further customization.
        /// </summary>
        public PivotGridColumnHeaderCellExpandedVerificationDescriptor(Element headerCell, bool isExpanded, int rowIndex, int cellIndex)
            : base("RadPivotGridColumnHeader", headerCell)
		{
            // The expected state is kept as Is/IsNot rather than a bool. Verify turns it back into
            // true for Is and false for IsNot.
            IsOrIsNot = isExpanded ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.rowIndex = rowIndex;
            this.cellIndex = cellIndex;

            TargetsCustomControlTypes.Add(ControlName, typeof(PivotGridColumnHeaderCell));

            // Marks the indices as read-only in the editor because they come from the recorded
            // cell. The default constructor does not set this, so deserialized instances rely on
            // the [ReadOnly] attribute alone.
            base.DynamicReadOnlyProperties["RowIndex"] = true;
            base.DynamicReadOnlyProperties["CellIndex"] = true;
        }

        /// <summary>
        /// Default Contructor that might be used for deserialization or in advanced
        /// descriptor creation cases.
        /// </summary>
        public PivotGridColumnHeaderCellExpandedVerificationDescriptor()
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

        #endregion

        #region Abstract members Implementation

        protected override string Description
        {
            get
            {
                // A wait step's text shows only the cell position. Other steps add Is/IsNot as
                // well.
                if (StepType == AutomationDescriptorType.Wait)
                    return String.Format("ColumnHeader cell [{0},{1}] expanded state.",
                        RowIndex, CellIndex);
                else
                    return String.Format("ColumnHeader cell [{0},{1}] {2} expanded.",
                        RowIndex, CellIndex, IsOrIsNot.ToString());
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("RadPivotGridColumnHeader: cell [{0},{1}] expanded state verification failed",
                    RowIndex, CellIndex);
            }
        }

		public override IQuickTask[] GetQuickTasks()
		{
            return new IQuickTask[] { new PivotGridColumnHeaderCellExpandedTypeQuickTask() };
		}

        /// <summary>
        /// The key "Expanded" must match the one read in Verify.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            PivotGridColumnHeaderCell columnCell = ControlElement.As<PivotGridColumnHeaderCell>();

            // Get the actual from the live control
            dataStore.Add("Expanded", columnCell.Expanded);
        }

		public override VerificationResult Verify(DescriptorValueStore dataStore)
		{
            // Get the actual
            bool actual = dataStore.GetValue<bool>("Expanded");

            // Get the expected
            bool expected = IsOrIsNot == SimpleBooleanLogic.Is;

            // The step passes when the live Expanded value equals true for Is or false for IsNot.
            return GenerateVerificationResult(actual, expected);
		}

		public override void ToCode()
		{
            // Generated code checks Expanded on PivotGridColumnHeaderCell, and the expectation
            // comes from IsOrIsNot.
            ToCode(typeof(PivotGridColumnHeaderCell), "Expanded");
		}

        #endregion
    }
}
