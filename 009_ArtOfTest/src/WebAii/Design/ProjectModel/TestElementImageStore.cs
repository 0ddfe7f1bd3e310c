using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Resources;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// The images of a test's elements (Test.ElementImageStore) by key, as image search clauses name them,
    /// kept in the test's image store file (Name.imgstore, a resource file of image bytes).
    /// </summary>
    public class TestElementImageStore
    {
        private readonly Test _owner;
        private readonly Dictionary<string, byte[]> _images = new Dictionary<string, byte[]>();

        public TestElementImageStore(Test owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// The full path of the store file.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Reads the store file; without a FilePath, the owner test's ElementImageStoreFilePath (relative
        /// to the project folder) is taken. A missing file gives an empty store.
        /// </summary>
        public void Init()
        {
            if (string.IsNullOrEmpty(FilePath) && _owner != null && !string.IsNullOrEmpty(_owner.ElementImageStoreFilePath))
            {
                FilePath = Path.Combine(_owner.ProjectRootPath ?? string.Empty, _owner.ElementImageStoreFilePath);
            }

            _images.Clear();
            if (!string.IsNullOrEmpty(FilePath) && File.Exists(FilePath))
            {
                using (ResXResourceReader reader = new ResXResourceReader(FilePath))
                {
                    foreach (DictionaryEntry entry in reader)
                    {
                        byte[] bytes = entry.Value as byte[];
                        if (bytes != null)
                        {
                            _images[(string)entry.Key] = bytes;
                        }
                    }
                }
            }
        }

        public void Init(string filePath)
        {
            FilePath = filePath;
            Init();
        }

        public IEnumerable<string> GetAllKeys()
        {
            return _images.Keys;
        }

        /// <summary>
        /// The image of the key, or null.
        /// </summary>
        public byte[] GetImageBytes(string key)
        {
            byte[] bytes;
            return key != null && _images.TryGetValue(key, out bytes) ? bytes : null;
        }
    }
}
