using System.Data;
using System.IO;
using ArtOfTest.Common.Design.Data;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// The data of one data-driven test in a run (ExecutionContext.DataContexts): the rows of its
    /// data source, read from the test's data binding or given by an execution extension, and the
    /// row the run is on.
    /// </summary>
    public class DataContext
    {
        private DataRow _currentDataRow;

        /// <summary>
        /// A context over data an execution extension gave.
        /// </summary>
        public DataContext(DataTable dataSource)
        {
            this.DataSource = dataSource;
        }

        /// <summary>
        /// A context over the test's data binding, read from its source: a data file of the
        /// project's Data folder under the deployment directory, else the built-in grid or the
        /// binding's connection (files relative to the deployment directory) for the kind of run
        /// the context's engine makes.
        /// </summary>
        public DataContext(ExecutionContext context, DataInfo dataInfo, string deploymentDirectory)
        {
            this.DataInfo = dataInfo;
            // A file source bound in the IDE (BindTest) is named by its file in the project's Data folder.
            DataSourceItem source = dataInfo.DataType == TestDataType.BuiltInGrid ? null
                : DataHelper.GetDataSourceItem(dataInfo.DataProvider, Path.Combine(deploymentDirectory, DataFolderNode.DATAFOLDER_FILENAME));
            this.DataSource = source != null ? source.GetData(dataInfo, false)
                : TestDataProvider.GetTestData(dataInfo, deploymentDirectory, context.ExecutionEngine.ExecutionType);
        }

        /// <summary>
        /// The test's data binding; none for data an extension gave.
        /// </summary>
        public DataInfo DataInfo { get; private set; }

        public DataTable DataSource { get; private set; }

        public DataRow CurrentDataRow
        {
            get { return _currentDataRow; }
        }

        /// <summary>
        /// The index of the current row in the data source; -1 before the first row is set.
        /// </summary>
        public int CurrentIterationIndex
        {
            get { return _currentDataRow == null ? -1 : this.DataSource.Rows.IndexOf(_currentDataRow); }
        }

        public void SetCurrentDataRow(DataRow row)
        {
            _currentDataRow = row;
        }
    }
}
