using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telerik.TestStudio.Interfaces.Storage.Local;
using Telerik.TestStudio.Shared.Storage.Local;

namespace ArtOfTest.WebAii.Design.Repository.TestListResults
{
    /// <summary>
    /// Where run results (.aiiresult files) are kept on disk, built from three parts: either the folder of one test
    /// list run ([project], "Results\TestList", [dispatch group id]), whose result files are the items, or, as a
    /// single file, the project, its Results folder and the name of one result file without its extension.
    /// </summary>
    public class LocalRunResultPathBuilder : LocalSimplePathBuilder
    {
        private const string ResultFileExtension = ".aiiresult";

        private readonly bool singleFile;

        public LocalRunResultPathBuilder(IFileReaderWriterSync fileReaderWriter, params string[] pathParts)
            : base(fileReaderWriter, pathParts)
        {
        }

        public LocalRunResultPathBuilder(IFileReaderWriterSync fileReaderWriter, bool singleFile, params string[] pathParts)
            : base(fileReaderWriter, pathParts)
        {
            this.singleFile = singleFile;
        }

        public override string GetItemPath(string id)
        {
            return singleFile ? CollectionPath + ResultFileExtension : base.GetItemPath(id);
        }

        /// <summary>
        /// The result files of the folder (other files there, like the run's header, are no run results), or the
        /// one result file.
        /// </summary>
        public override IEnumerable<string> GetItemNames()
        {
            if (singleFile)
            {
                return _fileReaderWriter.FileExists(CollectionPath + ResultFileExtension)
                    ? new[] { CollectionPath + ResultFileExtension }
                    : new string[0];
            }

            return _fileReaderWriter.GetFiles(CollectionPath, "*" + ResultFileExtension).OrderBy(f => f);
        }

        protected override string CollectionPathFormat
        {
            get { return string.Join(Path.DirectorySeparatorChar.ToString(), "{0}", "{1}", "{2}"); }
        }

        protected override string FilenameFormat
        {
            get { return "{0}" + ResultFileExtension; }
        }
    }
}
