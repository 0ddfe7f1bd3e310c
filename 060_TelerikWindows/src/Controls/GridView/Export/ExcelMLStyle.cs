namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// A custom style of the ExcelML export.
    /// </summary>
    public partial class ExcelMLStyle
    {
    }
}

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The ss:Type of an exported ExcelML cell.
    /// </summary>
    public enum ExcelMLDataType
    {
        String,
        Number,
        Boolean,
        DateTime
    }
}
