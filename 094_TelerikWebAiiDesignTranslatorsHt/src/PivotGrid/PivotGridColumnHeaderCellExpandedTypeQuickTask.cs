/*
 * Reads a column header cell's position and expanded state, describes the cell as "is" or "is not"
 * expanded, and builds a verification step carrying the state and both indexes. Initialize is the
 * only place these fields are set. Its result is false whenever the cell cannot expand or
 * collapse.
 */
namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>This control class is used to verify the Expanded property of the RadPivotGridColumnHeader control in the browser.</summary>
    public class PivotGridColumnHeaderCellExpandedTypeQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Fields (3)

        /// <summary>
        /// Holds the Expanded value read in Initialize.
        /// </summary>
        private bool isExpanded;
        /// <summary>
        /// Taken from the cell's ParentItemIndex, so it identifies the parent item the cell belongs
        /// to.
        /// </summary>
        private int rowIndex;
        private int cellIndex;
        #endregion

        #region Properties (1)

        protected override string DisplayMessage
        {
            // Example: row 0, cell 2, expanded gives "cell [0,2] is expanded."; not expanded gives
            // "cell [0,2] is not expanded."
            get { return string.Format("cell [{0},{1}] {2} expanded.", this.rowIndex, this.cellIndex, this.isExpanded ? "is" : "is not"); }
        }
        #endregion

        #region Methods (2)

        // Public Methods (2) 

        public override bool Initialize( ArtOfTest.Common.ITargetElement currentElement )
        {
            base.Initialize(currentElement, "RadPivotGridColumnHeader");
            PivotGridColumnHeaderCell cell = ControlElement.As<PivotGridColumnHeaderCell>();
            cellIndex = cell.CellIndex;
            rowIndex = cell.ParentItemIndex;
            isExpanded = cell.Expanded;

            // Unlike most quick tasks here, the result is not always true; it mirrors
            // CanExpandCollapse, while the fields above are still filled either way.
            return cell.CanExpandCollapse;
        }

        public override AutomationDescriptor GetTask()
        {
            // Argument order is state, row, cell, which differs from the text and type descriptors
            // in this folder.
            return new PivotGridColumnHeaderCellExpandedVerificationDescriptor(ControlElement, this.isExpanded, this.rowIndex, this.cellIndex);
        }
        #endregion Methods
    }
}
