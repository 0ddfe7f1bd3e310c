/*
 * Finds the realized GridViewCell for a GridViewCellInfo. It gets the row container for the info's
 * item from the owning grid, then asks that row's cells panel for the cell at the column's
 * DisplayIndex. Each step returns null when something it needs is absent.
 */
using System;

namespace Telerik.Windows.Controls.GridView
{
    internal class DefaultCellLocator : ICellLocator
    {
        /// <summary>
        /// The grid whose containers are searched. The constructor guarantees it is non-null.
        /// </summary>
        private readonly GridViewDataControl owner;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultCellLocator"/> class.
        /// </summary>
        /// <param name="owner">The owner (must not be <c>null</c>).</param>
        public DefaultCellLocator(GridViewDataControl owner)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("owner", "CellLocator must have an owner");
            }

            this.owner = owner;
        }

        #region ICellLocator Members

        /// <summary>
        /// The info must be valid for this owner. A container that is not a GridViewRow becomes
        /// null here and then gives a null result.
        /// </summary>
        public GridViewCell FindCell(GridViewCellInfo info)
        {
            if (info == null || !info.IsValidForDataControl(this.owner))
            {
                return null;
            }

            GridViewRow row = this.owner.FindContainerForDataItem(info.Item) as GridViewRow;

            int cellColumnIndex = info.Column.DisplayIndex;

            return FindCellInRow(row, cellColumnIndex);
        }

        #endregion

        /// <summary>
        /// Returns null for a null row, a negative index, a missing CellsPresenter, an items host
        /// that is not a GridViewCellsPanel, or a cell at that index that is not a GridViewCell.
        /// </summary>
        internal static GridViewCell FindCellInRow(GridViewRow row, int cellColumnIndex)
        {
            if (row == null || cellColumnIndex < 0 || row.CellsPresenter == null)
            {
                return null;
            }

            GridViewCellsPanel cellsPanel = row.CellsPresenter.ItemsHost as GridViewCellsPanel;

            if (cellsPanel == null)
            {
                return null;
            }

            GridViewCell cell = cellsPanel.CellFromIndex(cellColumnIndex) as GridViewCell;

            return cell;
        }
    }
}
