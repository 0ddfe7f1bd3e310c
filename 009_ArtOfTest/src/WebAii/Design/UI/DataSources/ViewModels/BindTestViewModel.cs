// BindTestViewModel is declared in no file of the first commit: written from its callers (the test binding dialog
// BindTest and DataHelper.BindTest).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Threading;
using ArtOfTest.Common.Design.Data;
using ArtOfTest.Common.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.UI.DataSources.ViewModels
{
    /// <summary>
    /// What the test binding dialog edits: a copy of the test's data binding (copied into the test on Bind), the
    /// project's data sources to bind to, and whether Bind can be pressed (a data source is chosen); the chosen source's
    /// tables, the row range and T-SQL query, and a preview of the rows the binding reads.
    /// </summary>
    internal class BindTestViewModel : INotifyPropertyChanged
    {
        private readonly Dispatcher dispatcher;
        private DataSourceItem selectedDataSource;
        private bool applyFilter;

        public BindTestViewModel(Dispatcher dispatcher)
        {
            this.dispatcher = dispatcher;
            DataSources = new List<DataSourceItem>();
            DataInfo = new DataInfo();
            DataTables = new string[0];
            UpdateRangeCommand = new CommandHandler(o => UpdateRange());
            UpdateTSqlCommand = new CommandHandler(o => Preview());
        }

        /// <summary>
        /// Raised with a dialog button and whether it can be pressed.
        /// </summary>
        public event Action<DialogResult, bool> ButtonStateChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The test being bound.
        /// </summary>
        public TestBase Test { get; private set; }

        /// <summary>
        /// The binding being edited (a copy of the test's).
        /// </summary>
        public DataInfo DataInfo { get; private set; }

        public List<DataSourceItem> DataSources { get; private set; }

        /// <summary>
        /// The data source the test binds to (by its file name); Bind can be pressed once one is chosen.
        /// </summary>
        public DataSourceItem SelectedDataSource
        {
            get { return selectedDataSource; }
            set
            {
                selectedDataSource = value;
                if (value != null)
                {
                    DataInfo.DataProvider = value.FileName;
                }
                OnPropertyChanged("SelectedDataSource");
                OnButtonStateChanged(DialogResult.OK, value != null);
                // Excel files are read through the ACE OLE DB driver; without it no sheet can be listed.
                AccessDatabaseEngineWarning = value != null && value.DataType == TestDataType.Excel && !DataHelper.IsAceOledbDriverPresent()
                    ? DataHelper.AceOledbDriverMissing : string.Empty;
                OnPropertyChanged("AccessDatabaseEngineWarning");
                string table = DataInfo.DataTable;
                string[] tables = new string[0];
                try
                {
                    if (value != null)
                    {
                        tables = value.GetTablesList();
                    }
                }
                catch (Exception ex)
                {
                    ArtOfTest.Common.TraceInfo.ProjectModel.ReportException(ex, "BindTestViewModel: listing the tables");
                }
                DataTables = tables;
                OnPropertyChanged("DataTables");
                // The table the test is bound to when the source has it, else the source's first (none for a CSV file).
                SelectedDataTable = tables.Contains(table) ? table : tables.FirstOrDefault();
            }
        }

        public string AccessDatabaseEngineWarning { get; private set; }

        /// <summary>
        /// The sheets or tables of the chosen source.
        /// </summary>
        public string[] DataTables { get; private set; }

        /// <summary>
        /// The table the test binds to; choosing one previews its rows.
        /// </summary>
        public string SelectedDataTable
        {
            get { return DataInfo.DataTable; }
            set
            {
                DataInfo.DataTable = value;
                OnPropertyChanged("SelectedDataTable");
                Preview();
            }
        }

        /// <summary>
        /// Whether the test binds to a range of rows only (StartRow to EndRow).
        /// </summary>
        public bool ApplyFilter
        {
            get { return applyFilter; }
            set
            {
                applyFilter = value;
                OnPropertyChanged("ApplyFilter");
                UpdateRange();
            }
        }

        /// <summary>
        /// The 1-based first and last rows of the range; 0 leaves that end open.
        /// </summary>
        public int StartRow { get; set; }

        public int EndRow { get; set; }

        public ICommand UpdateRangeCommand { get; private set; }

        public bool UseTSql { get; set; }

        public string TSql { get; set; }

        /// <summary>
        /// Previews the rows of the typed query (a database source runs it instead of reading its table).
        /// </summary>
        public ICommand UpdateTSqlCommand { get; private set; }

        /// <summary>
        /// The rows the binding reads, and their count (or why they can't be read).
        /// </summary>
        public DataTable PreviewData { get; private set; }

        public string RowsCountText { get; private set; }

        /// <summary>
        /// Starts from the test's binding and the project's data sources; the source the test binds to already is chosen.
        /// </summary>
        public void Init(TestBase test, List<DataSourceItem> dataSources)
        {
            Test = test;
            DataInfo = test.DataInfo.Clone();
            DataRange range = new DataRange();
            string error;
            range.SetRange(DataInfo.DataRangeString, out error);
            StartRow = Math.Max(range.FirstIteration, 0);
            EndRow = Math.Max(range.LastIteration, 0);
            applyFilter = range.IsRangeSet;
            TSql = DataInfo.TSql;
            UseTSql = !string.IsNullOrEmpty(TSql);
            foreach (string name in new[] { "ApplyFilter", "StartRow", "EndRow", "UseTSql", "TSql" })
            {
                OnPropertyChanged(name);
            }
            DataSources = dataSources;
            OnPropertyChanged("DataSources");
            SelectedDataSource = dataSources.FirstOrDefault(d => string.Equals(d.FileName, DataInfo.DataProvider, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The range in the form the data reader parses ("3:8", ":3", "4:"); none unless the rows are filtered.
        /// </summary>
        private void UpdateRange()
        {
            DataInfo.DataRangeString = ApplyFilter && (StartRow > 0 || EndRow > 0)
                ? string.Format("{0}:{1}", StartRow > 0 ? StartRow.ToString() : string.Empty, EndRow > 0 ? EndRow.ToString() : string.Empty)
                : string.Empty;
            Preview();
        }

        /// <summary>
        /// Reads the chosen source as the run reads it, with the T-SQL the test is bound with on Bind.
        /// </summary>
        private void Preview()
        {
            DataTable rows = null;
            string text = string.Empty;
            if (selectedDataSource != null)
            {
                DataInfo.TSql = UseTSql ? TSql : string.Empty;
                try
                {
                    rows = selectedDataSource.GetData(DataInfo, false);
                    text = string.Format("{0} rows", rows.Rows.Count);
                }
                catch (Exception ex)
                {
                    ArtOfTest.Common.TraceInfo.ProjectModel.ReportException(ex, "BindTestViewModel: reading the data source");
                    text = ex.Message;
                }
            }
            PreviewData = rows;
            RowsCountText = text;
            OnPropertyChanged("PreviewData");
            OnPropertyChanged("RowsCountText");
        }

        private void OnButtonStateChanged(DialogResult button, bool enabled)
        {
            var handler = ButtonStateChanged;
            if (handler == null)
            {
                return;
            }
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                handler(button, enabled);
            }
            else
            {
                dispatcher.Invoke(handler, button, enabled);
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
