namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;

    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;
    /// <summary>
    /// Provides quick tasks for the grid selected cells count descriptors
    /// </summary>
    public class GridDataCellsSelectedCountQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Fields

        private int count;

        #endregion

        #region Overriden methods

        /// <summary>
        /// Gets the display message for the quick task.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // For example, a count of 2 gives "selected cells count is '2'.".
                return string.Format("selected cells count is '{0}'.", count);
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
            base.Initialize(currentElement, "RadGrid");

            // The target element is wrapped as RadGrid to read its selection settings.
            RadGrid grid = ControlElement.As<RadGrid>();

            // The task is available only when cell selection is allowed
            if (!grid.AllowCellSelection)
            {
                // When the task is not offered, count keeps its previous value.
                return false;
            }
            else
            {
                // Store the selected cells count
                count = grid.SelectedCellsCount;
                // The stored count becomes CellCount in the descriptor that GetTask builds.
                return true;
            }
        }

        /// <summary>
        /// Builds a hard assertion for the corrent property.
        /// </summary>
        /// <returns></returns>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new SelectedCellsCountVerificationDescriptor(
                ControlElement, count);
        }
        #endregion
    }
}
