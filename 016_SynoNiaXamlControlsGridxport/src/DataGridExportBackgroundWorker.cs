/*
 * Lets progress and completion handlers reach the grid through the worker passed as sender.
 */
namespace SynoNia.Xaml.Controls.Grid.Еxport
{
    using System.ComponentModel;

    internal class DataGridExportBackgroundWorker : BackgroundWorker
    {
        public RadDataGrid DataGrid { get; set; }
    }
}
