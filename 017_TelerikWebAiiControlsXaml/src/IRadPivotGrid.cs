using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents a RadPivotGrid.
    /// </summary>
    public interface IRadPivotGrid : ArtOfTest.WebAii.Controls.Xaml.IControl
    {
        /// <summary>
        /// Gets a RadPivotGridPanel reference that represents the RadPivotGrid's RowsPanel.
        /// </summary>
        IRadPivotGridPanel RowsPanel { get; }

        /// <summary>
        /// Gets a RadPivotGridPanel reference that represents the RadPivotGrid's ColumnsPanel.
        /// </summary>
        IRadPivotGridPanel ColumnsPanel { get; }

        /// <summary>
        /// Gets a RadPivotCellPanel reference that represents the RadPivotGrid's CellsPanel.
        /// </summary>
        IRadPivotCellPanel CellsPanel { get; }
    }
}
