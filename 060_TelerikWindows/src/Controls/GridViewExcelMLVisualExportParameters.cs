using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents common ExcelMLVisual parameters of a single GridView cell/header/footer/caption/etc.
    /// Use this class in the GridViewElementExporting event to change the visual aspect of the exported excel.
    /// </summary>
    public class GridViewExcelMLVisualExportParameters
    {
        /// <summary>
        /// Gets or sets the style id of the exported element.
        /// </summary>
        public string StyleId { get; set; }

        /// <summary>
        /// Gets or sets the height of the exported element.
        /// </summary>
        public double? RowHeight { get; set; }

        /// <summary>
        /// Gets or sets the data type of the exported element.
        /// </summary>
        public ExcelMLDataType? DataType { get; set; }
    }
}
