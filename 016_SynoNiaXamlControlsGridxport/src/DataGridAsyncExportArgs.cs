/*
 * ExportAsync fills this bag, reading the grid's DataContext and exportable columns up front, and
 * hands it to the worker, whose OnDoWork passes it to ExportHelper.ExportToFormat.
 */
namespace SynoNia.Xaml.Controls.Grid.Еxport
{
    using System.Collections.Generic;
    using System.IO;

    internal class DataGridAsyncExportArgs
    {
        public Stream ExportStream { get; set; }

        public RadDataGrid DataGrid { get; set; }

        public object DataContext { get; set; }

        public IList<IExportableColumn> ExportableColumns { get; set; }

        public DataGridExportOptions ExportOptions { get; set; }

        public ExportFormat ExportFormat { get; set; }
    }
}
