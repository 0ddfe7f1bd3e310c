using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a RadPivotGrid control. All RadPivotGrid's child properties (RowPanelHost, ColumnPanelHost, CellPanelHost) are represented as XAML controls.
    /// </summary>
    public class RadPivotGrid : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, IRadPivotGrid
    {
        /// <summary>
        /// Each panel is located by template part name on first use and then reused.
        /// </summary>
        private IRadPivotGridPanel rowsPanel;
        private IRadPivotGridPanel columnsPanel;
        private IRadPivotCellPanel cellPanel;

        public RadPivotGrid() { }
        /// <summary>
        /// Gets the Xaml tag name of the UI component if it has one, or returns Control as a tag since all XAML Controls extend that class.
        /// </summary>
        public override string XamlTag
        {
            get { return "radpivotgrid"; }
        }

        /// <summary>
        /// Gets the IRadPivotGridPanel (RowPanel).
        /// </summary>
        public IRadPivotGridPanel RowsPanel
        {
            get
            {
                if (this.rowsPanel == null)
                {
                    // Looked up by the PART_RowsHost template name. It throws or fails if the
                    // template does not provide that part.
                    rowsPanel = this.Find.ByName("PART_RowsHost").As<RadPivotGridPanel>();
                }
                return rowsPanel;
            }
        }

        /// <summary>
        /// Gets the IRadPivotGridPanel (ColumnPanel).
        /// </summary>
        public IRadPivotGridPanel ColumnsPanel
        {
            get
            {
                if (this.columnsPanel == null)
                {
                    // The column headers live under PART_ColumnsHost and use the same panel
                    // wrapper as the rows.
                    columnsPanel = this.Find.ByName("PART_ColumnsHost").As<RadPivotGridPanel>();
                }
                return columnsPanel;
            }
        }

        /// <summary>
        /// Gets the IRadPivotCellPanel (CellsPanel)
        /// </summary>
        public IRadPivotCellPanel CellsPanel
        {
            get
            {
                if (this.cellPanel == null)
                {
                    // The cells host is a different wrapper type from the row and column panels.
                    cellPanel = this.Find.ByName("PART_CellsHost").As<RadPivotCellPanel>();
                }
                return cellPanel;
            }
        }

    }
}
