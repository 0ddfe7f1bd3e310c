namespace SynoNia.Xaml.Controls.Grid.Еxport
{
    /// <summary>
    /// A parameters class that facilitates exporting the contents of the <see cref="RadDataGrid"/>.
    /// </summary>
    public class DataGridVisualExportParameters
    {
        /// <summary>
        /// Gets or sets the <see cref="CellSelectionStyle"/> that should be applied to all default exported cells.
        /// </summary>
        public CellSelectionStyle Style { get; set; }
    }
}
