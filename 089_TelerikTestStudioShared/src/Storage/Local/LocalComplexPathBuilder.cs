/*
 * Base for local-storage path builders that keep each item in its own folder. An item lives at
 * CollectionPath/id/file, where the file name comes from FilenameFormat, and deleting targets the
 * whole id folder. Subclasses supply both format strings, and every file-system call goes through
 * the injected IFileReaderWriterSync.
 */
using System.Collections.Generic;
using Telerik.TestStudio.Interfaces.Storage;
using Telerik.TestStudio.Interfaces.Storage.Local;

namespace Telerik.TestStudio.Shared.Storage.Local
{
    public abstract class LocalComplexPathBuilder : IStoragePathBuilder
    {
        protected readonly IFileReaderWriterSync _fileReaderWriter;

        protected LocalComplexPathBuilder(IFileReaderWriterSync fileReaderWriter, params string[] pathParts)
        {
            _fileReaderWriter = fileReaderWriter;

            // This reads an abstract property from the base constructor, so a subclass override
            // runs before the subclass constructor body. The format must not depend on fields set
            // there.
            CollectionPath = string.Format(CollectionPathFormat, pathParts);
        }

        public string CollectionPath { get; private set; }

        public virtual string GetItemPath(string id)
        {
            // With a FilenameFormat of "{0}.json" and id "a1", the result joins CollectionPath,
            // "a1" and "a1.json".
            return _fileReaderWriter.PathCombine(CollectionPath, id, string.Format(FilenameFormat, id));
        }

        public virtual string GetDeleteablePath(string id)
        {
            return _fileReaderWriter.PathCombine(CollectionPath, id);
        }

        public virtual IEnumerable<string> GetItemNames()
        {
            // Lazy iterator: the directory listing happens only when the caller starts
            // enumerating.
            var directories = _fileReaderWriter.GetDirectories(CollectionPath);

            foreach (var directory in directories)
            {
                var directoryName = _fileReaderWriter.GetFolderName(directory);
                // Each path is rebuilt from the folder name, so it is yielded whether or not the
                // file inside exists.
                var path = _fileReaderWriter.PathCombine(directory, string.Format(FilenameFormat, directoryName));

                yield return path;
            }    
        }

        public void CreateCollectionIfNotExists(Interfaces.Storage.IDataTransport data)
        {
            // Creates the item's own folder, named after data.Id, under the collection folder.
            var collectionPath = _fileReaderWriter.PathCombine(CollectionPath, data.Id.ToString());

            if (!_fileReaderWriter.DirectoryExists(collectionPath)) {
                _fileReaderWriter.CreateDirectory(collectionPath);
            }
        }

        protected abstract string CollectionPathFormat { get; }

        protected abstract string FilenameFormat { get; }
    }
}
