/*
 * Verifies whether a pivot grid row header cell is expanded. The expected state is held only in
 * IsOrIsNot: Is means expanded and IsNot means collapsed. ExtractData stores the live cell's
 * Expanded flag as a bool, and Verify compares it with the bool derived from IsOrIsNot. RowIndex
 * and CellIndex appear only in the step's texts and are not used to locate or read the cell.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    [DataContract(Name = "PivotGridRowHeaderCellExpandedVerificationDescriptor")]
    [Serializable]
    public class PivotGridRowHeaderCellExpandedVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Private variables

        /// <summary>
        /// Row and cell indices that are shown in Description and FailureMessage.
        /// </summary>
        private int rowIndex;
        private int cellIndex;

        #endregion

        #region Constructors

        public PivotGridRowHeaderCellExpandedVerificationDescriptor(Element headerCell, bool isExpanded, int rowIndex, int cellIndex)
          : base("RadPivotGridRowHeader", headerCell)
        {
            // The recorded expanded state becomes the expected one: true gives Is and false gives
            // IsNot.
            IsOrIsNot = isExpanded ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.rowIndex = rowIndex;
            this.cellIndex = cellIndex;

            this.TargetsCustomControlTypes.Add("RadPivotGridRowHeader", typeof(PivotGridRowHeaderCell));

            // Marks the indices read-only for steps built by this constructor; the parameterless
            // constructor does not set these entries.
            this.DynamicReadOnlyProperties["RowIndex"] = true;
            this.DynamicReadOnlyProperties["CellIndex"] = true;
        }

        public PivotGridRowHeaderCellExpandedVerificationDescriptor()
          : base("RadPivotGridRowHeader")
        {
            this.TargetsCustomControlTypes.Add("RadPivotGridRowHeader", typeof(PivotGridRowHeaderCell));
        }

        #endregion

        #region Public Properties

        [Category("Behavior")]
        [DataMember(Name = "RowIndex")]
        [Description("The table cell row index.")]
        [ReadOnly(true)]
        public int RowIndex
        {
            get { return rowIndex; }
            set
            {
                rowIndex = value;
                OnPropertyChanged("RowIndex");
            }
        }
        [DataMember(Name = "CellIndex")]
        [Category("Behavior")]
        [Description("The table cell index in its row.")]
        [ReadOnly(true)]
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

        #region Overrides

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return string.Format("RowHeader cell [{0},{1}] expanded state.", RowIndex, CellIndex);
                else
                    return string.Format("RowHeader cell [{0},{1}] {2} expanded.", RowIndex, CellIndex, this.IsOrIsNot);

            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("RadPivotGridRowHeader: cell [{0},{1}] expanded state verification failed", RowIndex, CellIndex);
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return (new IQuickTask[] { new PivotGridRowHeaderCellExpandedTypeQuickTask() });
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            PivotGridRowHeaderCell headerCell = this.ControlElement.As<PivotGridRowHeaderCell>();
            // The flag is stored as a bool, so Verify reads it with GetValue<bool>.
            dataStore.Add("Expanded", headerCell.Expanded);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool extractedExpanded = dataStore.GetValue<bool>("Expanded");
            // Is gives true and IsNot gives false; a collapsed cell checked with IsNot therefore
            // compares false against false.
            bool expanded = this.IsOrIsNot == SimpleBooleanLogic.Is ? true : false;
            return this.GenerateVerificationResult(extractedExpanded, expanded);
        }

        public override void ToCode()
        {
            // Unlike the enum-based descriptors, no expected value is passed; the generator
            // receives only the type and the Expanded property.
            ToCode(typeof(PivotGridRowHeaderCell), "Expanded");
        }
        #endregion

    }
}
