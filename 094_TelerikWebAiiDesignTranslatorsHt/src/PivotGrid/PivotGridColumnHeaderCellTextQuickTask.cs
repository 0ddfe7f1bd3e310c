/*
 * Reads a column header cell's text together with its parent item index and cell index, shows them
 * in a message and creates a string-comparison verification step for that text at that position.
 * All three fields are set only in Initialize; before it the indexes are 0 and the text is null,
 * which the message shows as empty.
 */
namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>This control class is used to verify the CellText property of the RadPivotGridColumnHeader control in the browser.</summary>
    public class PivotGridColumnHeaderCellTextQuickTask : RadControlQuickTask
    {
        #region Fields (3)

        /// <summary>
        /// May be null or empty; DisplayMessage handles both by writing the word empty instead of a
        /// quoted value.
        /// </summary>
        private string text;
        private int rowIndex;
        private int cellIndex;
        #endregion

        #region Properties (1)

        protected override string DisplayMessage
        {
            get 
            {
                // Null and "" both produce the bare word empty, so an empty cell is not shown as
                // two quotes.
                string textCondition = string.IsNullOrEmpty(this.text) ? "empty" : string.Format("'{0}'", this.text);
                // Example: row 1, cell 3, text "Total" gives "cell [1,3] text is 'Total'."; empty
                // text gives "cell [1,3] text is empty."
                return string.Format("cell [{0},{1}] text is {2}.", this.rowIndex, this.cellIndex, textCondition);
            }
        }
        #endregion

        #region Methods (2)

        // Public Methods (2) 

        public override bool Initialize( ArtOfTest.Common.ITargetElement currentElement )
        {
            base.Initialize(currentElement, "RadPivotGridColumnHeader");
            PivotGridColumnHeaderCell cell = ControlElement.As<PivotGridColumnHeaderCell>();
            cellIndex = cell.CellIndex;
            // The row index comes from ParentItemIndex, the index of the item that contains the
            // cell.
            rowIndex = cell.ParentItemIndex;
            text = cell.CellText;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // Argument order here is row, cell, text; the text is passed as read, even when null
            // or empty.
            return new PivotGridColumnHeaderCellTextStringComparisonVerificationDescriptor(ControlElement, this.rowIndex, this.cellIndex, this.text);
        }
        #endregion Methods
    }
}
