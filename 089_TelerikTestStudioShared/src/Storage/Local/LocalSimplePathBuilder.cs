/*
 * Base for local-storage path builders that store every item as a file directly in one collection
 * folder, named by FilenameFormat from the id. Deleting targets that same file, and listing
 * returns every file the folder holds. Creating only ensures the collection folder exists, and
 * subclasses supply both formats.
 */
using System.Collections.Generic;
using Telerik.TestStudio.Interfaces.Storage;
using Telerik.TestStudio.Interfaces.Storage.Local;

namespace Telerik.TestStudio.Shared.Storage.Local
{
    public abstract class LocalSimplePathBuilder : IStoragePathBuilder
    {
        protected readonly IFileReaderWriterSync _fileReaderWriter;

        protected LocalSimplePathBuilder(IFileReaderWriterSync fileReaderWriter, params string[] pathParts)
        {
            _fileReaderWriter = fileReaderWriter;

            // The abstract format is read during base construction, so a subclass override must
            // not rely on state its own constructor sets.
            CollectionPath = string.Format(CollectionPathFormat, pathParts);
        }

        public string CollectionPath { get; private set; }

        public virtual string GetItemPath(string id)
        {
            return _fileReaderWriter.PathCombine(CollectionPath, string.Format(FilenameFormat, id));
        }

        public virtual string GetDeleteablePath(string id)
        {
            return GetItemPath(id);
        }

        public virtual IEnumerable<string> GetItemNames()
        {
			// Files are returned as GetFiles gives them, with no filtering by FilenameFormat, and
			// only when the caller enumerates.
			var files = _fileReaderWriter.GetFiles(CollectionPath);
            foreach (var name in files)
			{
				yield return name;
            }
		}

		public void CreateCollectionIfNotExists(Interfaces.Storage.IDataTransport data)
        {
            var collectionPath = CollectionPath;
            if (!_fileReaderWriter.DirectoryExists(collectionPath))
            {
                _fileReaderWriter.CreateDirectory(collectionPath);
            }
        }

        protected abstract string CollectionPathFormat { get; }

        protected abstract string FilenameFormat { get; }
    }
}
