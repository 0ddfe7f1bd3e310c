/*
 * Captures the text of a TreeList footer cell and offers it as a text comparison check. Initialize
 * stores the live cell text. DisplayMessage and GetTask reuse it, so Initialize must run first.
 */
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    ///  Represents QuickTask for TreeListDataCell text
    /// </summary>
    public class TreeListFooterCellTextQuickTask : RadControlQuickTask
    {
        #region Fields

        /// <summary>
        /// Null until Initialize runs.
        /// </summary>
        private string text;        

        #endregion

        #region Properties
        /// <summary>
        /// Gets the message
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // Null or empty text prints as empty, without quotes. Example: text 42 gives cell
                // text is '42'.
                string cellText = string.IsNullOrEmpty(text) ? "empty" :
                    string.Format("'{0}'", text);
                return string.Format("cell text is {0}.", cellText);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initializes TreeListFooterCellTextQuickTask
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, "TreeListFooter");
            
            // The element is viewed as a TreeListFooterCell so that its CellText can be read.
            TreeListFooterCell cell = ControlElement.As<TreeListFooterCell>();            
            text = cell.CellText;
            // Succeeds whatever the text, empty included.
            return true;
        }

        /// <summary>
        /// Creates TreeListFooterCellTextComparisonVerificationDescriptor instance
        /// </summary>
        /// <returns></returns>
        public override AutomationDescriptor GetTask()
        {
            // The stored text is the expected value of the comparison.
            return new TreeListFooterCellTextComparisonVerificationDescriptor(
                ControlElement, text);
        }
        #endregion
    }
}
