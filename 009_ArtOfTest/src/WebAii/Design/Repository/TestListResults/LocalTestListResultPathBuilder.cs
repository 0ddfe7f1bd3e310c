using System.IO;
using Telerik.TestStudio.Interfaces.Storage.Local;
using Telerik.TestStudio.Shared.Storage.Local;

namespace ArtOfTest.WebAii.Design.Repository.TestListResults
{
    /// <summary>
    /// Where the headers of a project's test list runs are kept on disk: under [project]\Results\TestList each run
    /// (dispatch group) has a folder named by its id, which holds the header [id].json and the run's result files.
    /// Built from the project folder and the folder under it ("Results\TestList").
    /// </summary>
    public class LocalTestListResultPathBuilder : LocalComplexPathBuilder
    {
        public LocalTestListResultPathBuilder(IFileReaderWriterSync fileReaderWriter, params string[] pathParts)
            : base(fileReaderWriter, pathParts)
        {
        }

        protected override string CollectionPathFormat
        {
            get { return "{0}" + Path.DirectorySeparatorChar + "{1}"; }
        }

        protected override string FilenameFormat
        {
            get { return "{0}.json"; }
        }
    }
}
