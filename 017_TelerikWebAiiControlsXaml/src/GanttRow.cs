/*
 * Groups the cells of one Gantt grid row with the row's top edge. RadGanttView.FillCellsInRows
 * builds rows in top order and takes Top from the row's first cell. SortCellsInRows then reorders
 * Cells from left to right.
 */
using System.Collections.Generic;

namespace Telerik.WebAii.Controls.Xaml
{
    public class GanttRow
    {
        #region Fileds

        private List<GanttCell> cells;

        private double top;

        #endregion

        #region Ctor

        public GanttRow(List<GanttCell> cells, double top)
        {
            this.Cells = cells;
            this.Top = top;
        }
        #endregion

        #region Properties

        public List<GanttCell> Cells
        {
            get { return this.cells; }
            set { this.cells = value; }
        }

        public double Top
        {
            get { return this.top; }
            set { this.top = value; }
        }
        #endregion
    }
}
