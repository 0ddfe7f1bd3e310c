// DataNode is declared in no file of the first commit: written from its callers (the project explorer's controller, which
// edits a database data source through it, DataHelper.EditDbConnectionFile and the IDE's project view).
using System.IO;

using ArtOfTest.Common.Design.Data;

namespace ArtOfTest.WebAii.Design.ProjectModel {
    /// <summary>
    /// A data source file of the project's Data folder.
    /// </summary>
    public class DataNode : FileBasedNode {
        internal DataNode(DataSourceItem dataSourceItem, FileBasedNodeCollection parent, string path)
            : base(parent, path) {
            DataSourceItem = dataSourceItem;
        }

        /// <summary>
        /// The data source the file holds.
        /// </summary>
        internal DataSourceItem DataSourceItem { get; private set; }

        /// <summary>
        /// The data source was changed and its file is not yet written.
        /// </summary>
        public bool IsDirty { get; set; }

        /// <summary>
        /// Writes the data source to its file: a database source as its two lines, the provider's invariant name and
        /// the connection string (as DbDataSource reads them).
        /// </summary>
        public void SaveFile() {
            DbDataSource db = DataSourceItem as DbDataSource;
            if (db != null) {
                File.WriteAllText(FilePath, db.InvariantProviderName + System.Environment.NewLine + db.ConnectionString);
            }
            IsDirty = false;
        }

        public override bool DisplaysSourceControlStatus {
            get {
                return true;
            }
        }
    }
}
