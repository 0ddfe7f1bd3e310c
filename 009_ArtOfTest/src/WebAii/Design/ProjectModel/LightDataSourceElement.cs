using ArtOfTest.Common.Design.Data;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// A data file of the project's Data folder as the data sources provider lists it: the file and the data
    /// source that reads it.
    /// </summary>
    public class LightDataSourceElement : LightProjectElement
    {
        internal LightDataSourceElement(string providerKey, string projectRootPath, DataSourceItem dataSourceItem)
            : base(providerKey)
        {
            this.ProjectRootPath = projectRootPath;
            this.DataSourceItem = dataSourceItem;
            this.Path = dataSourceItem.FilePath;
            this.FriendlyName = dataSourceItem.FileName;
        }

        internal DataSourceItem DataSourceItem { get; private set; }

        /// <summary>
        /// The path the data list shows: the file's path within the project.
        /// </summary>
        public string VisualPath
        {
            get { return this.RelativePath; }
        }
    }
}
