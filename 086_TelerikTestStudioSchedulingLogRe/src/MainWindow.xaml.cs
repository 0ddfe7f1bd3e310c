/*
 * Shows the entries of a Windows event log in a paged Telerik grid and can reload it, clear it or
 * export it. Activating the window or pressing reload or clear starts a 500 ms one-shot timer. The
 * timer starts a background worker, which opens the log and hands its entries to the pager on the
 * UI thread. When the worker completes, the page that was showing before the reload is restored.
 * Page size follows the grid's height, and exports copy the visible grid's layout and sort, group
 * and filter settings onto a separate grid.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Win32;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Telerik.TestStudio.Scheduling.LogReader
{
    public partial class MainWindow : RadWindow
    {
        /// <summary>
        /// Recreated by Init on every reload, so each reload reads the log afresh.
        /// </summary>
        private EventLog webUIEventLog;
        private BackgroundWorker worker;
        private Timer timer;
        /// <summary>
        /// Pager page index saved before a reload so it can be restored afterwards.
        /// </summary>
        private int currentPage;
        /// <summary>
        /// Located once on the first size change, after the grid's template exists; SetPageSize
        /// does nothing while this is null.
        /// </summary>
        private GridViewScrollViewer viewer;

        public MainWindow()
        {
            // System.Timers.Timer, so Elapsed runs on a thread-pool thread and never touches
            // controls directly.
            timer = new Timer(500d);
            timer.Elapsed += timer_Elapsed;
            InitializeComponent();
        }

        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopped first so each Start gives exactly one reload.
            timer.Stop();
            StartWorker();
        }

        protected void StartWorker()
        {
            // A new worker is created on each reload, and its handlers are attached before
            // RunWorkerAsync.
            worker = new BackgroundWorker();
            worker.RunWorkerCompleted += worker_RunWorkerCompleted;
            worker.DoWork += worker_DoWork;
            worker.RunWorkerAsync();
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            Init();
            Load();
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // If the reload left fewer pages, the pager keeps the index that the new source
                // gave it.
                if (dataPager.PageCount >= currentPage)
                {
                    dataPager.PageIndex = currentPage;
                }
                // Clears the busy indicator that reload and clear set before starting the timer.
                busyInd.IsBusy = false;
            }));
        }

        protected override void OnActivated(EventArgs args)
        {
            base.OnActivated(args);
            Window window = this.ParentOfType<Window>();
            if (window != null)
            {
                window.ShowInTaskbar = true;
                window.Title = Header.ToString();
            }
            // Every activation triggers a reload.
            timer.Start();
        }

        private void Load()
        {
            if (webUIEventLog != null)
            {
                // Invoke blocks until the current page index is read, so it is saved before the
                // source is replaced.
                Dispatcher.Invoke(new Action(() =>
                {
                    currentPage = dataPager.PageIndex;
                }));
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    dataPager.Source = webUIEventLog.Entries;
                }));
            }
        }

        /// <summary>
        /// If the source is not registered, the EventLog has no log name and Load assigns its
        /// entries as they stand.
        /// </summary>
        private void Init()
        {
            webUIEventLog = new EventLog();
            // The catch ignores any failure while the source and log name are set.
            if (EventLog.SourceExists("TelerikWebUIServiceSource"))
            {
                try
                {
                    webUIEventLog.Source = "TelerikWebUIServiceSource";
                    webUIEventLog.Log = "TelerikWebUIServiceSourceLog";
                }
                catch (Exception)
                {
                }
            }
        }

        private void reloadButn_Click(object sender, RoutedEventArgs e)
        {
            busyInd.IsBusy = true;
            timer.Start();
        }

        private void exportExcelButn_Click(object sender, RadRoutedEventArgs e)
        {
            GridViewExportOptions options = new GridViewExportOptions();
            options.Format = ExportFormat.ExcelML;
            options.ShowColumnHeaders = true;
            ExportGrid(options, "xls");
        }

        private void ExportGrid(GridViewExportOptions options, string extension)
        {
            var entries = dataPager.Source.OfType<EventLogEntry>().ToList();

            RadGridView exportGrid = new RadGridView();
            exportGrid.ItemsSource = entries;
            exportGrid.RowIndicatorVisibility = Visibility.Collapsed;
            exportGrid.ShowGroupPanel = false;
            exportGrid.CanUserFreezeColumns = false;
            exportGrid.IsFilteringAllowed = false;
            exportGrid.AutoExpandGroups = true;
            exportGrid.AutoGenerateColumns = false;

            // Binding paths are the visible columns' UniqueName values, so those names must match
            // EventLogEntry property names for the cells to fill.
            foreach (GridViewDataColumn column in logGrid.Columns.OfType<GridViewDataColumn>())
            {
                GridViewDataColumn exportColumn = new GridViewDataColumn();
                exportColumn.DataMemberBinding = new Binding(column.UniqueName);
                exportGrid.Columns.Add(exportColumn);
            }

            // A second pass matches each new column back to its source column by UniqueName and
            // copies the width and display order.
            foreach (GridViewDataColumn column in exportGrid.Columns.OfType<GridViewDataColumn>())
            {
                GridViewDataColumn currentColumn = column;
                GridViewDataColumn sourceColumn = logGrid.Columns.OfType<GridViewDataColumn>()
                    .Where(c => c.UniqueName == currentColumn.UniqueName)
                    .FirstOrDefault();
                if (sourceColumn != null)
                {
                    column.Width = sourceColumn.ActualWidth;
                    column.DisplayIndex = sourceColumn.DisplayIndex;
                }
            }

            StyleManager.SetTheme(exportGrid, StyleManager.GetTheme(logGrid));

            // Copying the descriptors makes the file follow the grid's sort, grouping and
            // filtering, even though the rows come straight from the pager source.
            exportGrid.SortDescriptors.AddRange(logGrid.SortDescriptors);
            exportGrid.GroupDescriptors.AddRange(logGrid.GroupDescriptors);
            exportGrid.FilterDescriptors.AddRange(logGrid.FilterDescriptors);

            ScrollViewer.SetHorizontalScrollBarVisibility(exportGrid, ScrollBarVisibility.Hidden);
            ScrollViewer.SetVerticalScrollBarVisibility(exportGrid, ScrollBarVisibility.Hidden);

            // For "xls" the filter becomes "Excel files (*.xls)|*.xls|All files (*.*)|*.*"; any
            // other extension is labelled Text.
            string fileType = extension == "xls" ? "Excel" : "Text";

            SaveFileDialog dialog = new SaveFileDialog
            {
                FileName = "LogExport",
                DefaultExt = extension,
                Filter = string.Format("{1} files (*.{0})|*.{0}|All files (*.*)|*.*", extension, fileType),
                FilterIndex = 1
            };

            if (dialog.ShowDialog() == true)
            {
                exportGrid.ElementExporting += grid_ElementExporting;
                using (Stream stream = dialog.OpenFile())
                {
                    exportGrid.Export(stream, options);
                }
                // Opens Explorer with the saved file selected.
                Process.Start("explorer", "/select,\"" + dialog.FileName + "\"");
            }
        }

        private void grid_ElementExporting(object sender, GridViewElementExportingEventArgs e)
        {
            if (e.Element == ExportElement.Cell)
            {
                GridViewDataColumn column = e.Context as GridViewDataColumn;
                // Values in the timeGenerated column are wrapped in double quotes before they are
                // written.
                if (column.UniqueName == "timeGenerated")
                {
                    e.Value = string.Format("\"{0}\"", e.Value);
                }
            }
        }

        private void clearLogButn_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("Are you sure you want to delete all the items in the Log?", "Are you sure ...", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes && webUIEventLog != null)
            {
                webUIEventLog.Clear();
                busyInd.IsBusy = true;
                timer.Start();
            }
        }

        private void logGridView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The first size change only locates the scroll viewer and sets the page size from its
            // viewport; later changes use the new height.
            e.Handled = true;
            if (viewer == null)
            {
                InitializeViewerAndPageSize();
                return;
            }
            SetPageSize(e.NewSize.Height);
        }

        private void SetPageSize(double newSize)
        {
            if (viewer == null)
            {
                return;
            }
            int pageSize = 0;
            // Zero means there is no new height, so the viewer's viewport height is used and no
            // row is subtracted.
            if (newSize == 0d)
            {
                double viewportHeight = viewer.ViewportHeight;
                pageSize = (int)(viewportHeight / logGrid.RowHeight);
            }
            else
            {
                // One row height is left out, for example a height of 300 with RowHeight 25 gives
                // (300 - 25) / 25 = 11 rows.
                pageSize = (int)((newSize - logGrid.RowHeight) / logGrid.RowHeight);
            }
            // The page size never falls below 1, even when the grid is shorter than two rows.
            if (pageSize == 0)
            {
                pageSize = 1;
            }
            dataPager.PageSize = pageSize;
        }

        private void InitializeViewerAndPageSize()
        {
            // Deferred through the dispatcher so the grid's visual tree holds the scroll viewer
            // when it is searched for.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                viewer = logGrid.ChildrenOfType<GridViewScrollViewer>().FirstOrDefault();
                SetPageSize(0d);
            }));
        }

        private void exportTextButn_Click(object sender, RadRoutedEventArgs e)
        {
            GridViewExportOptions options = new GridViewExportOptions();
            options.Format = ExportFormat.Text;
            options.ShowColumnHeaders = true;
            ExportGrid(options, "txt");
        }
    }
}
