using System.Collections.Generic;
using System.IO;
using System.Linq;
using ArtOfTest.Common.Design.Data;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// What the new data source dialog (CreateDataSource) collects: the kind of source, the file of a file source, and
    /// the provider, connection string and name of a database source (filled from an existing database source when
    /// one is edited). The dialog checks the file or the connection before it closes.
    /// </summary>
    internal class CreateDataSourceViewModel : ViewModelBase
    {
        private TestDataType selectedDataType = TestDataType.None;
        private List<DataProviderItem> dbProviders;

        public TestDataType SelectedDataType
        {
            get { return selectedDataType; }
            set
            {
                if (selectedDataType != value)
                {
                    selectedDataType = value;
                    OnPropertyChanged(() => SelectedDataType);
                    OnPropertyChanged(() => AccessDatabaseEngineError);
                }
            }
        }

        /// <summary>
        /// Excel files are read through the ACE OLE DB driver; without it no sheet of the source can be listed.
        /// </summary>
        public string AccessDatabaseEngineError
        {
            get
            {
                return SelectedDataType == TestDataType.Excel && !DataHelper.IsAceOledbDriverPresent()
                    ? DataHelper.AceOledbDriverMissing : string.Empty;
            }
        }

        /// <summary>
        /// The file of an Excel, CSV or XML source.
        /// </summary>
        public string SelectedFile { get; set; }

        public string ConnectionString { get; set; }

        /// <summary>
        /// The friendly name of a database source (its file's name in the project).
        /// </summary>
        public string DbConnectionName { get; set; }

        /// <summary>
        /// The data providers installed on this machine.
        /// </summary>
        public List<DataProviderItem> DbProviders
        {
            get { return dbProviders ?? (dbProviders = DbDataSource.GetProviders()); }
        }

        public DataProviderItem DbProvidersSelectedItem { get; set; }

        /// <summary>
        /// An existing database source to edit: its provider, connection string and name.
        /// </summary>
        public DbDataSource DbDataSource
        {
            set
            {
                if (value == null)
                {
                    return;
                }

                SelectedDataType = TestDataType.DataBaseSource;
                ConnectionString = value.ConnectionString;
                DbProvidersSelectedItem = DbProviders.FirstOrDefault(p => p.InvariantName == value.InvariantProviderName);
                DbConnectionName = Path.GetFileNameWithoutExtension(value.FileName);
                OnPropertyChanged(() => ConnectionString);
                OnPropertyChanged(() => DbProvidersSelectedItem);
                OnPropertyChanged(() => DbConnectionName);
            }
        }

        /// <summary>
        /// The chosen provider opens the connection string; otherwise the user is told why not.
        /// </summary>
        public bool CheckConnection()
        {
            if (DbProvidersSelectedItem == null)
            {
                MessageBoxes.ShowErrorDialog("Select a data provider for this database connection.");
                return false;
            }

            string error;
            if (!DbDataSource.TestConnectionString(DbProvidersSelectedItem.InvariantName, ConnectionString, out error))
            {
                MessageBoxes.ShowErrorDialog(error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// A file source's file is chosen and exists; otherwise the user is told.
        /// </summary>
        public bool CheckFile()
        {
            if (string.IsNullOrEmpty(SelectedFile) || !File.Exists(SelectedFile))
            {
                MessageBoxes.ShowErrorDialog("Select an existing file for the data source.");
                return false;
            }

            return true;
        }
    }
}
