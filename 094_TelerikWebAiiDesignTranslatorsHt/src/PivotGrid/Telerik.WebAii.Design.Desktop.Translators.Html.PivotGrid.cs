/*
 * Builds pivot grid quick tasks. Each task reads one value from the wrapped control when it is
 * initialized on a captured element: a header or data cell's text or type, a row header cell's
 * expanded state, a visible field count or a rows zone field count. DisplayMessage turns that
 * value into a one-line message, and GetTask turns it into a matching verification descriptor.
 * Initialize must run before DisplayMessage or GetTask, because both use only the fields it fills.
 * Those fields are copied at that moment, so the verification expects the state seen when the task
 * was initialized.
 */
using System;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;

using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;


using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    /// <summary>
    /// Holds the position and text of a row header cell for a text comparison verification.
    /// </summary>
    public class PivotGridRowHeaderCellTextQuickTask : RadControlQuickTask
    {
        private string text;
        private int rowIndex;
        private int cellIndex;

        protected override String DisplayMessage
        {
            get
            {
                // Null and empty text both show as the word empty, and any other text is quoted.
                // For example, rowIndex 2, cellIndex 1 and text Total give "cell [2,1] text is
                // 'Total'."
                string textToDisplay = string.IsNullOrEmpty(this.text) ? "empty" : string.Format("'{0}'", this.text);
                return string.Format("cell [{0},{1}] text is {2}.", rowIndex, cellIndex, textToDisplay);
            }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // The base call with the control name comes first; the wrapper is then read from
            // ControlElement.
            base.Initialize(currentElement, "RadPivotGridRowHeader");
            var cell = this.ControlElement.As<PivotGridRowHeaderCell>();
            this.cellIndex = cell.CellIndex;
            // The row index is the cell's ParentItemIndex, not a row property of its own; the
            // message and the descriptor both take the indexes in row, cell order.
            this.rowIndex = cell.ParentItemIndex;
            this.text = cell.CellText;

            // Always true, so this task is offered for every matched row header cell.
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // The descriptor gets the same row, cell and text that DisplayMessage shows, so the
            // step expects exactly the text read in Initialize.
            return new PivotGridRowHeaderCellTextStringComparisonVerificationDescriptor(this.ControlElement, this.rowIndex, this.cellIndex, this.text);
        }
    }

    /// <summary>
    /// Follows the same pattern as the text task but keeps the header cell type enum; the message
    /// shows its name through ToString.
    /// </summary>
    public class PivotGridRowHeaderCellTypeQuickTask : RadControlQuickTask
    {
        private PivotGridHeaderCellType type;
        private int rowIndex;
        private int cellIndex;

        protected override String DisplayMessage
        {
            get { return string.Format("cell [{0},{1}] type is {2}.", rowIndex, cellIndex, this.type.ToString()); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadPivotGridRowHeader");

            var cell = this.ControlElement.As<PivotGridRowHeaderCell>();
            this.cellIndex = cell.CellIndex;
            this.rowIndex = cell.ParentItemIndex;
            this.type = cell.HeaderCellType;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new PivotGridRowHeaderCellTypeVerificationDescriptor(this.ControlElement, this.rowIndex, this.cellIndex, this.type);
        }
    }

    /// <summary>
    /// The data cell counterpart of the row header text task. It uses the RadPivotGridDataCell
    /// control name and the PivotGridDataCell wrapper.
    /// </summary>
    public class PivotGridDataCellTextQuickTask : RadControlQuickTask
    {
        private string text;
        private int rowIndex;
        private int cellIndex;

        protected override String DisplayMessage
        {
            get
            {
                string textToDisplay = string.IsNullOrEmpty(this.text) ? "empty" : string.Format("'{0}'", this.text);
                return string.Format("cell [{0},{1}] text is {2}.", rowIndex, cellIndex, textToDisplay);
            }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadPivotGridDataCell");
            var cell = this.ControlElement.As<PivotGridDataCell>();
            this.cellIndex = cell.CellIndex;
            this.rowIndex = cell.ParentItemIndex;
            this.text = cell.CellText;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new PivotGridDataCellTextStringComparisonVerificationDescriptor(this.ControlElement, this.rowIndex, this.cellIndex, this.text);
        }
    }

    /// <summary>
    /// Keeps a data cell's type enum; its message reads "cell type is" where the header task reads
    /// "type is".
    /// </summary>
    public class PivotGridDataCellTypeQuickTask : RadControlQuickTask
    {
        private PivotGridDataCellType type;
        private int rowIndex;
        private int cellIndex;

        protected override String DisplayMessage
        {
            get { return string.Format("cell [{0},{1}] cell type is {2}.", rowIndex, cellIndex, this.type.ToString()); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadPivotGridDataCell");

            var cell = this.ControlElement.As<PivotGridDataCell>();
            this.cellIndex = cell.CellIndex;
            this.rowIndex = cell.ParentItemIndex;
            this.type = cell.DataCellType;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new PivotGridDataCellTypeVerificationDescriptor(this.ControlElement, this.rowIndex, this.cellIndex, this.type);
        }
    }

    public class VisibleFieldsCountQuickTask : RadControlQuickTask
    {
        private int count;

        protected override String DisplayMessage
        {
            get { return string.Format("visible fields count is '{0}'.", count); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadPivotGrid");

            var pivot = this.ControlElement.As<RadPivotGrid>();
            // The visible count is the total minus the hidden fields. With 10 fields of which 3
            // are hidden, count is 7 and the message reads "visible fields count is '7'."
            this.count = pivot.FieldsCount - pivot.HiddenFieldsCount;
            
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new FieldsCountVerificationDescriptor(this.ControlElement, FieldType.Hidden, this.count);
        }
    }

    public class PivotGridRowHeaderCellExpandedTypeQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Starts false and is overwritten in Initialize from the cell's Expanded flag.
        /// </summary>
        bool isExpanded = false;
        private int rowIndex;
        private int cellIndex;

        protected override string DisplayMessage
        {
            // With row 0, cell 2 and a collapsed cell, the message reads "cell [0,2] is not
            // expanded."
            get { return string.Format("cell [{0},{1}] {2} expanded.", rowIndex, cellIndex, this.isExpanded ? "is" : "is not"); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadPivotGridRowHeader");

            var cell = this.ControlElement.As<PivotGridRowHeaderCell>();
            this.cellIndex = cell.CellIndex;
            this.rowIndex = cell.ParentItemIndex;
            this.isExpanded = cell.Expanded;

            // Unlike the other tasks, the result depends on the cell. A cell that cannot expand or
            // collapse returns false, even though the fields above are already filled.
            return cell.CanExpandCollapse;
        }

        public override AutomationDescriptor GetTask()
        {
            // Takes the expanded flag before the indexes, unlike the text and type descriptors,
            // which take the indexes first.
            return new PivotGridRowHeaderCellExpandedVerificationDescriptor(this.ControlElement, this.isExpanded, this.rowIndex, this.cellIndex);
        }
    }

    public class RowsZoneFieldsCountQuickTask : RadControlQuickTask
    {
        private int count;

        protected override String DisplayMessage
        {
            get { return string.Format("Fields count is '{0}'.", count); }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadPivotGridRowsZone");

            var rowsZone = this.ControlElement.As<PivotGridRowsZone>();
            // Counts only the fields in the rows zone element, not the whole grid.
            this.count = rowsZone.FieldsCount;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new RowsZoneFieldsCountVerificationDescriptor(this.ControlElement, this.count);
        }
    }
}
