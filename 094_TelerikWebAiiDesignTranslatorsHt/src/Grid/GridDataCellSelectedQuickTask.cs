namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;

    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;
    
    /// <summary>
    /// Provides quick tasks for the grid cell state descriptors
    /// </summary>
    public class GridDataCellSelectedQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Fields

        private int rowIndex;
        private int cellIndex;
        private bool selected;

        #endregion

        #region Overriden methods

        /// <summary>
        /// Gets the display message for the quick task.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // For example, row 1, cell 4, unselected gives "cell [1,4] is not selected.".
                return string.Format("cell [{0},{1}] is {2}.", rowIndex, cellIndex, 
                    selected ? "selected" : "not selected");
            }
        }

        /// <summary>
        /// Initializes the quick task.
        /// </summary>
        /// <param name="currentElement">The element on which the task is invloked.</param>
        /// <returns>True if the quick task initializes correctly.</returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Common check
            base.Initialize(currentElement, "RadGridDataCell");

            // Values are captured before the availability check, even when the task ends up not
            // offered.
            GridDataCell cell = ControlElement.As<GridDataCell>();

            // Store cell properties
            cellIndex = cell.CellIndex;
            // ParentItemIndex is the row index, matching
            // DataCellStateVerificationDescriptor.OnSentenceLoad.
            rowIndex = cell.ParentItemIndex;            
            selected = cell.Selected;

            // The task is offered only when the owning RadGrid allows cell selection.
            return cell.Parent<RadGrid>().AllowCellSelection;
        }

        /// <summary>
        /// Builds a hard assertion for the corrent property.
        /// </summary>
        /// <returns></returns>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // A selected cell yields an Is assertion, and an unselected one yields IsNot.
            return new DataCellStateVerificationDescriptor(
                ControlElement, rowIndex, cellIndex, selected, GridDataCellStateType.Selected);
        }
        #endregion
    }
}
