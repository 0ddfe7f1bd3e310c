/*
 * Struct grouping an export element with its value, style, data context and workbook; assignment
 * copies all five properties.
 */
namespace SynoNia.Xaml.Controls.Grid.Еxport
{
    internal struct ExportingTransferData
    {
        public ExportElement Element { get; set; }

        public object Value { get; set; }

        public CellSelectionStyle Style { get; set; }

        public object DataContext { get; set; }

        public object Workbook { get; set; }               
    }
}
