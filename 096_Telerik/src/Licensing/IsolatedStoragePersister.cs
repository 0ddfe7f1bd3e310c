namespace Telerik.Licensing
{
    using System;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Threading;

    /// <summary>
    /// Keeps a per-user file whose first line is today's date string and whose later lines are
    /// keys, one per line. A new day empties the list, so each key is recorded at most once per
    /// day.
    /// </summary>
    internal class IsolatedStoragePersister
    {
        private const string StorageFileName = "SynoNia_WPF_License_Storage";
        private const string StorageFileMutexName = "Mutex for SynoNia_WPF_License_IsolatedStorage";

        private IsolatedStorageSynchronizationObject storageSync;
        private string isolatedStorageDataCache;
        private string today;

        internal IsolatedStoragePersister()
        {
            this.isolatedStorageDataCache = string.Empty;

            // The mutex is named and not initially owned, so every instance in the session that
            // opens this name shares one lock across processes.
            var mutex = new Mutex(false, StorageFileMutexName);

            this.storageSync = new IsolatedStorageSynchronizationObject(mutex);
        }

        /// <summary>
        /// Setting a different value rewrites the file when its first line does not match. Setting
        /// the same value again does no I/O.
        /// </summary>
        internal string Today
        {
            get
            {
                return today;
            }

            set
            {
                if (this.today != value)
                {
                    this.today = value;
                    this.EnsureValidFileContent();
                }
            }
        }

        /// <summary>
        /// Returns null when the store cannot be reached, and an empty string when the file was
        /// just created.
        /// </summary>
        internal static string Read()
        {
            string data = null;
            var storage = new IsolatedStoragePersister();
            storage.storageSync.TryGetAccess((IsolatedStorageFile iso) =>
            {
                data = IsolatedStoragePersister.ReadToEnd(iso);
            });

            return data;
        }

        internal static void Clean()
        {
            var storage = new IsolatedStoragePersister();
            storage.storageSync.TryGetAccess((IsolatedStorageFile iso) =>
            {
                // Leaves only the current local date line and drops every key.
                var dataToWrite = DateTimeHelper.ConvertToString(DateTime.Now) + Environment.NewLine;
                IsolatedStoragePersister.Rewrite(dataToWrite, iso);
            });
        }

        // CHECK FOR DATA
        internal bool Contains(string key)
        {
            var keyWithNewLine = key + Environment.NewLine;

            // optimization to avoid unnecessary access to isoStorage
            if (this.isolatedStorageDataCache.Contains(keyWithNewLine))
            {
                return true;
            }

            // The cache can only prove that a key is present. A miss always rereads the file,
            // because another process may have added the key.
            var isContained = false;
            this.storageSync.TryGetAccess((IsolatedStorageFile isolatedStorage) =>
            {
                this.isolatedStorageDataCache = IsolatedStoragePersister.ReadToEnd(isolatedStorage);
                isContained = this.isolatedStorageDataCache.Contains(keyWithNewLine);
            });

            return isContained;
        }

        /// <summary>
        /// Returns true only when this call wrote the key. The file is reread under the lock first,
        /// so a key added by another process is not written twice.
        /// </summary>
        internal bool Add(string key)
        {
            var keyWithNewLine = key + Environment.NewLine;
            var added = false;
            this.storageSync.TryGetAccess((isolatedStorage) =>
            {
                this.isolatedStorageDataCache = IsolatedStoragePersister.ReadToEnd(isolatedStorage);
                if (!this.isolatedStorageDataCache.Contains(keyWithNewLine))
                {
                    IsolatedStoragePersister.Append(keyWithNewLine, isolatedStorage);
                    // Keeps the cache in step with the file, so the next Contains for this key
                    // needs no storage access.
                    this.isolatedStorageDataCache += keyWithNewLine;
                    added = true;
                }
            });

            return added;
        }

        private static string ReadToEnd(IsolatedStorageFile isolatedStorage)
        {
            var result = string.Empty;

            // OpenOrCreate makes an empty file on first use, so the result is then an empty
            // string, never null.
            using (var reader = new StreamReader(new IsolatedStorageFileStream(IsolatedStoragePersister.StorageFileName, FileMode.OpenOrCreate, isolatedStorage)))
            {
                result = reader.ReadToEnd();
            }

            return result;
        }

        private static void Append(string newData, IsolatedStorageFile isolatedStorage)
        {
            using (var stream = new IsolatedStorageFileStream(IsolatedStoragePersister.StorageFileName, FileMode.OpenOrCreate, isolatedStorage))
            {
                // Writes go after the existing content. Disposing the writer also closes the
                // stream.
                stream.Position = stream.Length;
                using (var writer = new StreamWriter(stream))
                {
                    writer.Write(newData);
                }
            }
        }

        private static void Rewrite(string newData, IsolatedStorageFile isolatedStorage)
        {
            // FileMode.Create truncates any existing content.
            using (var writer = new StreamWriter(new IsolatedStorageFileStream(IsolatedStoragePersister.StorageFileName, FileMode.Create, isolatedStorage)))
            {
                writer.Write(newData);
            }
        }

        //// DATE MANIPULATION

        private void EnsureValidFileContent()
        {
            this.storageSync.TryGetAccess((IsolatedStorageFile isolatedStorage) =>
            {
                var data = IsolatedStoragePersister.ReadToEnd(isolatedStorage);
                // A file whose first non-empty line is not today's date is replaced by that date
                // line alone, and the cache then matches the file.
                if (!this.IsDataValidAndLive(data))
                {
                    var dataToWrite = this.today + Environment.NewLine;
                    IsolatedStoragePersister.Rewrite(dataToWrite, isolatedStorage);
                    this.isolatedStorageDataCache = dataToWrite;
                }
            });
        }

        private bool IsDataValidAndLive(string currentData)
        {
            // Empty entries are dropped, so blank lines never count as the date line. An empty
            // file yields no lines and is treated as stale.
            string[] lines = currentData.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            // lines[0] is the current date or the format is invalid, if the format is invalid we are going to re-write it
            if (lines.Length == 0 || lines[0] != this.today)
            {
                return false;
            }

            return true;
        }
    }
}
