namespace SynoNia.Xaml.Controls.Grid.Еxport
{
    using System.ComponentModel;
    using System.IO;

    /// <summary>
    /// A static class containing extensions for the data grid that facilitate exporting its contents.
    /// </summary>
    public static class DataGridExportExtensions
    {
        /// <summary>
        /// Exports the data grid content to the specified stream with a specific format.
        /// </summary>
        /// <param name="dataGrid">The data grid to be exported. Cannot be null.</param>
        /// <param name="stream">The output stream. Cannot be null.</param>
        /// <param name="format">The format to export.</param>
        /// <param name="options">An options object specifying how the export should be handled.</param> 
        public static void Export(this RadDataGrid dataGrid, Stream stream, ExportFormat format, DataGridExportOptions options = null)
        {
            // Passing null args and a null worker selects the synchronous path with no progress
            // reporting.
            ExportHelper.ExportToFormat(dataGrid, stream, format, options, null, null);
        }

        /// <summary>
        /// Exports the data grid content to the specified stream asynchronously using the specified format and options.
        /// </summary>
        /// <param name="dataGrid">The data grid to be exported.</param>
        /// <param name="stream">The stream output buffer.</param>
        /// <param name="format">The format to export.</param>
        /// <param name="options">An options object specifying how the export should be handled.</param>
        public static void ExportAsync(this RadDataGrid dataGrid, Stream stream, ExportFormat format, DataGridExportOptions options = null)
        {
            // Columns and DataContext are read here, on the caller's thread, before the worker
            // runs; a new worker is created per call, so concurrent exports do not share state.
            DataGridExportExtensions.GetWorker(dataGrid).RunWorkerAsync(new DataGridAsyncExportArgs
            {
                ExportStream = stream,
                DataGrid = dataGrid,
                DataContext = dataGrid.DataContext,
                ExportableColumns = ExportHelper.GetExportableColumns(dataGrid, options),
                ExportOptions = options,
                ExportFormat = format
            });
        }

        private static BackgroundWorker GetWorker(RadDataGrid dataGrid)
        {
            // Progress reporting must be enabled here, otherwise ReportProgress from the export
            // throws.
            var worker = new DataGridExportBackgroundWorker { DataGrid = dataGrid, WorkerReportsProgress = true };
            worker.DoWork += OnDoWork;
            worker.ProgressChanged += OnWorkProgressChanged;
            worker.RunWorkerCompleted += OnRunWorkerCompleted;
            return worker;
        }

        private static void OnDoWork(object sender, DoWorkEventArgs e)
        {
            // The cast yields null for any other argument type, and the next line would then throw
            // inside the worker, surfacing through the completed event's Error.
            var arguments = e.Argument as DataGridAsyncExportArgs;
            var stream = arguments.ExportStream;
            // A null stream makes the work a no-op; completion is still reported.
            if (stream != null)
            {
                ExportHelper.ExportToFormat(arguments.DataGrid, arguments.ExportStream, arguments.ExportFormat, arguments.ExportOptions, arguments, sender as BackgroundWorker);
                // The worker owns the stream from here: it is closed after export, so callers must
                // not reuse it. If the export throws, these lines are skipped and the stream stays
                // open.
                stream.Close();
                stream.Dispose();
            }
        }

        private static void OnWorkProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Progress and completion are forwarded to the grid that started the export; a worker
            // without a grid simply drops them.
            var worker = sender as DataGridExportBackgroundWorker;
            if (worker != null && worker.DataGrid != null)
            {
                worker.DataGrid.OnAsyncExportProgressChanged(e);
            }
        }

        private static void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var worker = sender as DataGridExportBackgroundWorker;
            if (worker != null && worker.DataGrid != null)
            {
                worker.DataGrid.OnAsyncExportCompleted(e);
            }
        }
    }
}
