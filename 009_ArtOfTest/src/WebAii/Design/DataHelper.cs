/*
 * Holds the static helpers behind the project's data source dialogs. CreateData shows the
 * create-source dialog and then either copies the chosen file into the project's data folder or
 * writes a database connection file there. Either way, the new file is added to the project.
 * EditDbConnectionFile applies edits from the same dialog to an existing database source. BindTest
 * lists the sources in the data folder and shows the binding dialog for a test. The remaining
 * helpers read source files from a folder and probe the installed OLE DB providers.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Data;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using System;
using System.Collections.Generic;
using System.IO;
using Telerik.TestStudio.BaseUI.Common;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestStudio.BaseUI.UI.WelcomeView.ViewModels;

namespace ArtOfTest.WebAii.Design
{
    internal static class DataHelper
    {
        /// <summary>
        /// Open the create new datasource dialog of the project
        /// </summary>
        public static bool CreateData(TestDataType dataType, IUIProject project)
        {
            // Stays false unless a file is actually added to the project, so a cancel, a name
            // clash or a failed copy all return false.
            bool dataCreated = false;
            try
            {
                // Paired with EndFunctionScope in the finally block, so the trace scope closes
                // even when an exception is caught.
                Common.TraceInfo.ProjectModel.StartFunctionScope();
                string dataFolder = project.GetSpecialFolder(project.SelectedProject, SpecialFolders.Data);

                CreateDataSource cds = new CreateDataSource();
                cds.ViewModel.SelectedDataType = dataType;

                // The dialog's return value is not used; a cancel is recognised by the view
                // model's SelectedDataType being None afterwards.
                ModalWindow.Show(cds, null, null);

                if (cds.ViewModel.SelectedDataType != TestDataType.None)
                {
                    // Move Selected File to data folder if it is not database file source.
                    if (cds.ViewModel.SelectedDataType != TestDataType.DataBaseSource)
                    {
                        // Only the file name is kept, so a file chosen from another folder as
                        // data.csv lands as data.csv directly inside the project's data folder.
                        string fileName = Path.GetFileName(cds.ViewModel.SelectedFile);
                        string newFilePath = Path.Combine(dataFolder, fileName);

                        // Check if the file exist allready
                        if (!File.Exists(newFilePath))
                        {
                            // Copy File to data folder of project
                            if (SafeFileOperations.CopyFile(cds.ViewModel.SelectedFile, newFilePath))
                            {
                                // Add file to the project
                                project.AddFile(newFilePath);
                                dataCreated = true;
                            }
                            else
                            {
                                // A failed copy only leaves a trace entry; no dialog is shown and
                                // the method returns false.
                                Common.TraceInfo.TraceReturnValue(false, "SafeFileOperations.CopyFile");
                            }
                        }
                        else
                        {
                            // An existing file is never overwritten; the user is told to pick
                            // another name and nothing is added.
                            MessageBoxes.ShowErrorDialog(
                                string.Format("File '{0}' already exists. Please rename file or use a different file.", fileName),
                                System.Windows.Forms.MessageBoxButtons.OK);
                        }
                    }
                    // Create Database source
                    else
                    {
                        // The trimmed connection name is passed through ValidateFileName to get
                        // the name of the connection file written into the data folder.
                        string dbFileName = DataSourceItem.ValidateFileName(cds.ViewModel.DbConnectionName.Trim());
                        string filePath = Path.Combine(dataFolder, dbFileName);
                        if (!File.Exists(filePath))
                        {
                            // The connection file is added to the project only when CreateNew
                            // reports success.
                            if (DbDataSource.CreateNew(cds.ViewModel.DbProvidersSelectedItem.InvariantName, cds.ViewModel.ConnectionString, filePath))
                            {
                                project.AddFile(filePath);
                                dataCreated = true;
                            }
                            else
                            {
                                Common.TraceInfo.TraceReturnValue(false, "DbDataSource.CreateNew");
                            }
                        }
                        else
                        {
                            MessageBoxes.ShowErrorDialog(
                                string.Format("File '{0}' already exists. Please rename file or use a different file name.", dbFileName),
                                System.Windows.Forms.MessageBoxButtons.OK);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the dialog, the file work or the project is reported and
                // swallowed, so callers only see a false result.
                ArtOfTest.Common.TraceInfo.ProjectModel.ReportException(ex, "Error creating a data source");
                dataCreated = false;
            }
            finally
            {
                Common.TraceInfo.ProjectModel.EndFunctionScope();
            }

            return dataCreated;
        }

        /// <summary>
        /// Edit Db connection file of provided DataNode.
        /// </summary>
        public static void EditDbConnectionFile(DataNode node)
        {
            DataNode selectedNode = node;
            // The same source instance is passed to the dialog, so the comparisons below read its
            // current values against the dialog's edits.
            DbDataSource dataSource = node.DataSourceItem as DbDataSource;

            CreateDataSource cds = new CreateDataSource(node.DataSourceItem as DbDataSource);

            // Changes are applied only when the dialog closes with OK.
            if (ModalWindow.Show(cds, null, null) == ModalWindowResult.OK)
            {
                // Check if the name was changed
                if (selectedNode.FriendlyName != cds.ViewModel.DbConnectionName.Trim())
                {
                    selectedNode.FriendlyName = cds.ViewModel.DbConnectionName;
                    dataSource.UpdateFile(selectedNode.FilePath);
                }

                // A change to the connection string or provider updates the source in memory and
                // marks the node dirty instead of writing the file here.
                if (dataSource.ConnectionString != cds.ViewModel.ConnectionString ||
                    dataSource.InvariantProviderName != cds.ViewModel.DbProvidersSelectedItem.InvariantName)
                {
                    dataSource.ConnectionString = cds.ViewModel.ConnectionString;
                    dataSource.InvariantProviderName = cds.ViewModel.DbProvidersSelectedItem.InvariantName;
                    node.IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Show the test binding dialog for the test
        /// </summary>
        /// <param name="test">The test that should be bound</param>
        /// <param name="project">The project that the datasources are attached to</param>
        public static void BindTest(ArtOfTest.Common.Design.ProjectModel.TestBase test, IUIProject project)
        {
            try
            {
                BindTest bindTestWindow = new BindTest();

                // Build the list of datasource items
                List<DataSourceItem> dataSourceList = GetDataSourcesList(
                    project.GetSpecialFolder(project.SelectedProject, SpecialFolders.Data));

                ((UI.DataSources.ViewModels.BindTestViewModel)bindTestWindow.DataContext).Init(test, dataSourceList);
                // The property editor is rebound only after OK, so it shows the new binding.
                if (ModalWindow.Show(bindTestWindow, null, null) == ModalWindowResult.OK)
                {
                    ArtOfTest.WebAii.Design.UI.PropertyEditor.Commands.RebindPropertyEditor.Execute(null, null);
                }
            }
            catch (Exception ex)
            {
                // Errors are reported to the trace and not rethrown, so a failed bind leaves the
                // caller running.
                Common.TraceInfo.ProjectModel.ReportException(ex, "DataHelper.BindTest");
            }
        }

        /// <summary>
        /// Get a list of DataSource's from a given folder
        /// </summary>
        /// <param name="dataFolder">The folder where data files are stored</param>
        /// <returns>A List of DataSource's that represent the data files</returns>
        public static List<DataSourceItem> GetDataSourcesList(string dataFolder)
        {
            Common.TraceInfo.ProjectModel.StartFunctionScope();
            List<DataSourceItem> dataItems = new List<DataSourceItem>();

            Common.TraceInfo.ProjectModel.WriteLine("Building DataSourceItems in : " + dataFolder);
            // GetFiles without a search option lists only the folder's top level, so files in
            // subfolders are not considered.
            DirectoryInfo folder = new DirectoryInfo(dataFolder);

            foreach (FileInfo file in folder.GetFiles())
            {
                // Files for which GetDataSource returns null are skipped and traced, so the list
                // holds only recognised data sources.
                DataSourceItem item = DataSourceItem.GetDataSource(file.FullName);
                if (item != null)
                {
                    dataItems.Add(item);
                    Common.TraceInfo.ProjectModel.WriteLine($"Added DataSource : {item.FilePath}");
                }
                else
                {
                    Common.TraceInfo.ProjectModel.WriteLine($"Skipping DataSource : {file.FullName}");
                }
            }

            Common.TraceInfo.ProjectModel.EndFunctionScope();
            return dataItems;
        }

        /// <summary>
        /// Returns null when the combined path does not exist, or when GetDataSource does not
        /// recognise the file.
        /// </summary>
        public static DataSourceItem GetDataSourceItem(string dataFileName, string dataFolder)
        {
            DataSourceItem item = null;
            string dataFilePath = System.IO.Path.Combine(dataFolder, dataFileName);

            if(System.IO.File.Exists(dataFilePath))
            {
                item = DataSourceItem.GetDataSource(dataFilePath);
            }

            return item;
        }

        /// <summary>
        /// The warning the data dialogs show while an Excel source is chosen and the driver is missing.
        /// </summary>
        internal const string AceOledbDriverMissing = "The Microsoft.ACE.OLEDB.16.0 driver, required for opening xlsx and xls files, is not installed.";

        /// <summary>
        /// Checks if Microsoft.ACE.OLEDB.16.0 driver is installed.
        /// It is required for opening xlsx and xls files.
        /// </summary>
        /// <returns>True when present, else false</returns>
        internal static bool IsAceOledbDriverPresent()
        {
            // Enumerates the registered OLE DB sources; any exception during enumeration is
            // reported, and the method returns false.
            try
            {
                var oleDbEnumerator = new System.Data.OleDb.OleDbEnumerator();
                foreach (var item in oleDbEnumerator.GetElements().Rows)
                {
                    var clsid = ((System.Data.DataRow)item)["SOURCES_CLSID"];
                    string strClsid = clsid.ToString();
                    // A substring match on each source's SOURCES_CLSID value: the first row that
                    // contains the fixed class id string returns true.
                    if (strClsid.Contains("{3BE786A0-0366-4F5C-9434-25CF162E475E}"))
                        return true;
                }
            }
            catch (Exception ex)
            {
                Common.TraceInfo.TestStudio.ReportException(ex);
            }
            return false;
        }
    }
}
