using System.Collections.Generic;
using System.Linq;

using ArtOfTest.Common.Design.Data;

namespace ArtOfTest.WebAii.Design.ProjectModel {
    /// <summary>
    /// Used the represent the Data folder. Contains all DataSources in this project.
    /// </summary>
    public class DataFolderNode : FileBasedNodeCollection {
        /// <summary>
        /// DataFolderNode
        /// </summary>
        public DataFolderNode(FileBasedNodeCollection parent, string path)
            : base(parent, path) {
        }

        /// <summary>
        /// Returns all DataSources that live in this Project
        /// </summary>
        internal List<DataSourceItem> DataSources {
            // Lazily built on first read and reused until Refresh clears it, so data sources added
            // to the project afterwards stay invisible until then.
            get {
                if (_availableDataSources == null) {
                    PopulateDataSources();
                }
                return _availableDataSources;
            }
        }

        /// <summary>
        /// Null means not yet loaded; an empty list means the project has no data sources.
        /// </summary>
        private List<DataSourceItem> _availableDataSources;

        /// <summary>
        /// Refreshes any internal cache.
        /// </summary>
        public void Refresh() {
            // Only drops the cache; the list is rebuilt from the project's data manager on the
            // next read of DataSources.
            _availableDataSources = null;
        }

        /// <summary>
        /// Gets a value specifying that this node type can be source-controlled.
        /// </summary>
        public override bool DisplaysSourceControlStatus {
            get {
                return true;
            }
        }

        private void PopulateDataSources() {
            _availableDataSources = new List<DataSourceItem>();
            // Unwraps each entry to its DataSourceItem; the list holds those items, not the
            // wrappers.
            var items = this.ContainingProject.Project.DataManager.Data.DataSourceItems.Select(ldsis => ldsis.DataSourceItem);
            _availableDataSources.AddRange(items);
        }

        /// <summary>
        /// Use this reference this folder by its disk path inside the Shared folder.
        /// </summary>
        public static readonly string DATAFOLDER_FILENAME = "Data";
    }
}
