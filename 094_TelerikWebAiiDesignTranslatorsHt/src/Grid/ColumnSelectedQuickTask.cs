namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;

    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;
    
    /// <summary>
    /// Provides quick tasks for the grid column descriptors
    /// </summary>
    public class ColumnSelectedQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Fields

        private int index;
        private bool stateValue;

        #endregion

        #region Overriden methods

        /// <summary>
        /// Gets the display message for the quick task.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // A false stateValue gives "column is not selected.", and a true one gives "column
                // is selected.".
                return string.Format("column is {0}{1}.",
                    stateValue ? "" : "not ", "selected");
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
            base.Initialize(currentElement, "RadGridColumn");

            // The column is read through the GridTableHeader wrapper.
            GridTableHeader column = 
                ControlElement.As<GridTableHeader>();

            // Store column properties
            index = ControlElement.AbsoluteSiblingTagIndex;
            // The state is captured now, so the assertion expects the column's state at the moment
            // the task was offered.
            stateValue = column.Selected;
            // Always returns true, so this task is offered whatever the grid's selection settings
            // are.
            return true;
        }

        /// <summary>
        /// Builds a hard assertion for the corrent property.
        /// </summary>
        /// <returns></returns>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // The captured state becomes Is or IsNot in the descriptor.
            return new ColumnStateVerificationDescriptor(
                ControlElement, GridColumnStateType.Selected, stateValue);
        }

        #endregion
    }
}
