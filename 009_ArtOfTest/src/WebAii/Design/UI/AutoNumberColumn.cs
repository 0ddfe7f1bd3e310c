using System;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Custom column for auto-numbering rows.
    /// </summary>
    public class AutoNumberColumn : GridViewColumn
    {
        /// <summary>
        /// Returns an auto-number cell for the given row index.
        /// </summary>
        /// <param name="cell">Current cell context</param>
        /// <param name="dataItem">Current data item</param>
        /// <returns>TextBlock displaying the row index (1 + index to start at 1 instead of zero)</returns>
        public override System.Windows.FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            // Reuses the existing TextBlock when the cell already has one.
            var result = cell.Content as System.Windows.Controls.TextBlock;
            if (result == null)
            {
                result = new System.Windows.Controls.TextBlock();
            }
            // IndexOf returns -1 for an item that is missing, so such a row shows 0.
            result.Text = (1 + this.DataControl.Items.IndexOf(dataItem)).ToString();
            return result;
        }
    }   
}
