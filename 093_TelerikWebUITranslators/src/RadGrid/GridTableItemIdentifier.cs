using System;
using Telerik.Web.UI.Translators.Common;
using HtmlControl = ArtOfTest.WebAii.Controls.HtmlControls.HtmlControl;
using HtmlTableRow = ArtOfTest.WebAii.Controls.HtmlControls.HtmlTableRow;
using HtmlTableCell = ArtOfTest.WebAii.Controls.HtmlControls.HtmlTableCell;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// Sorts grid table rows into command, header or data items by their markup.
    /// </summary>
    public static class GridTableItemIdentifier
    {
        /// <summary>
        /// Gets the type of the grid table row.
        /// </summary>
        /// <param name="row">The html table row.</param>
        /// <returns>The GridItemType of the row.</returns>
        public static GridItemType GetItemType(HtmlTableRow row)
        {
            // Command rows are checked before header rows; a row that matches neither is treated
            // as a data item.
            if(IsGridCommandItem(row))
            {
                return GridItemType.CommandItem;
            }

            if(IsGridHeaderItem(row))
            {
                return GridItemType.HeaderItem;
            }

            return GridItemType.DataItem;
        }

        /// <summary>
        /// Checks whether the row is a command grid table row.
        /// </summary>
        /// <param name="row">The row to verify.</param>
        /// <returns>True if the row if a command grid table row.</returns>
        private static bool IsGridCommandItem(HtmlTableRow row)
        {
            // The class match is ordinal and a prefix match, so a row whose class begins
            // "GridCommandRow_" plus a skin name qualifies, but one with a different first class
            // does not.
            return row.TagName == "tr"
                && row.BaseElement.GetAttributeValueOrEmpty("class").StartsWith("GridCommandRow_", StringComparison.Ordinal);
        }

        /// <summary>
        /// Checks whether the row is a grid header grid table row.
        /// </summary>
        /// <param name="row">The row to verify.</param>
        /// <returns>True if the row if a header grid table row.</returns>
        private static bool IsGridHeaderItem(HtmlTableRow row)
        {
            // A row with no cells cannot be a header row.
            if (row.Cells.Count == 0)
            {
                return false;
            }

            HtmlTableCell firstCell = row.Cells[0];
            // A row is a header row when its first cell is a th with a class beginning
            // "GridHeader_".
            return firstCell.TagName == "th"
                && firstCell.BaseElement.GetAttributeValueOrEmpty("class").StartsWith("GridHeader_", StringComparison.Ordinal);
        }
    }
}
