/*
 * Captures a TreeList data cell's text and position and offers them as a text comparison check.
 * Initialize reads the row index, cell index and text from the live cell. DisplayMessage and
 * GetTask reuse these three values.
 */
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    ///  Represents QuickTask for TreeListDataCell text
    /// </summary>
    public class TreeListDataCellTextQuickTask : RadControlQuickTask
    {
        #region Fields

        private string text;
        /// <summary>
        /// Index of the row that holds the cell, taken from ParentItemIndex.
        /// </summary>
        private int rowIndex;
        private int cellIndex;

        #endregion

        #region Properties
        /// <summary>
        /// Gets the message
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // Null and empty text both print as the word empty, without quotes; any other text
                // is quoted.
                string cellText = string.IsNullOrEmpty(text) ? "empty" :
                    string.Format("'{0}'", text);
                // Example: row 3, cell 1 and text Tom give cell [3,1] text is 'Tom'.
                return string.Format("cell [{0},{1}] text is {2}.", rowIndex, cellIndex, cellText);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initializes TreeListDataCellTextQuickTask
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ITargetElement currentElement)
        {                        
            base.Initialize(currentElement, "TreeListDataCell");
            
            TreeListDataCell cell = ControlElement.As<TreeListDataCell>();
            cellIndex = cell.CellIndex;
            rowIndex = cell.ParentItemIndex;
            text = cell.CellText;
            return true;
        }

        /// <summary>
        /// Creates TreeListDataCellTextStringComparisonVerificationDescriptor instance
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            // Row, cell and text go to the descriptor in that order, with text as the expected
            // value.
            return new TreeListDataCellTextStringComparisonVerificationDescriptor(
                ControlElement, rowIndex, cellIndex, text);
        }
        #endregion
    }
}
