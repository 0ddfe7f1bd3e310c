/*
 * Reads a column header cell's header cell type along with its parent item index and cell index,
 * shows them in a message and passes all three to a type verification step. The fields are set
 * only in Initialize, so that call must come before DisplayMessage and GetTask.
 */
namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>This control class is used to verify the HeaderCellType property of the RadPivotGridColumnHeader control in the browser.</summary>
    public class PivotGridColumnHeaderCellTypeQuickTask : RadControlQuickTask
    {
        #region Fields (3)

        private PivotGridHeaderCellType type;
        private int rowIndex;
        private int cellIndex;
        #endregion

        #region Properties (1)

        protected override string DisplayMessage
        {
            // The type is shown by its enum name unquoted; row 2, cell 0 gives "cell [2,0] type is
            // <name>."
            get { return string.Format("cell [{0},{1}] type is {2}.", this.rowIndex, this.cellIndex, this.type.ToString()); }
        }
        #endregion

        #region Methods (2)

        // Public Methods (2) 

        public override bool Initialize( ArtOfTest.Common.ITargetElement currentElement )
        {
            base.Initialize(currentElement, "RadPivotGridColumnHeader");
            PivotGridColumnHeaderCell cell = ControlElement.As<PivotGridColumnHeaderCell>();
            cellIndex = cell.CellIndex;
            // ParentItemIndex supplies the row part of the [row,cell] pair used in the message and
            // the step.
            rowIndex = cell.ParentItemIndex;
            type = cell.HeaderCellType;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // Passes row, cell and type in that order, matching the descriptor's constructor.
            return new PivotGridColumnHeaderCellTypeVerificationDescriptor(ControlElement, this.rowIndex, this.cellIndex, this.type);
        }
        #endregion Methods
    }
}
