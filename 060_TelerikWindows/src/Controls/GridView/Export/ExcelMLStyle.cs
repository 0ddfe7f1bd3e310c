namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// A custom style of the ExcelML export.
    /// </summary>
    public partial class ExcelMLStyle
    {
    }
}
