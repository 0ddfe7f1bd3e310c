using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Resources;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// The resources of a recorded test (Test.Resources), kept in its resource file (Test.ResourceFilePath,
    /// Name.resx, relative to the project folder).
    /// </summary>
    public class TestResources
    {
        private readonly Test _owner;
        private readonly Dictionary<string, object> _resources = new Dictionary<string, object>();

        public TestResources(Test owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// True once the resource file was read.
        /// </summary>
        public bool IsLoaded { get; private set; }

        /// <summary>
        /// Reads the resource file again; a test without one has no resources.
        /// </summary>
        public void LoadResources()
        {
            _resources.Clear();
            if (!string.IsNullOrEmpty(_owner.ResourceFilePath))
            {
                string path = Path.Combine(_owner.ProjectRootPath ?? string.Empty, _owner.ResourceFilePath);
                if (File.Exists(path))
                {
                    using (ResXResourceReader reader = new ResXResourceReader(path))
                    {
                        foreach (DictionaryEntry entry in reader)
                        {
                            _resources[(string)entry.Key] = entry.Value;
                        }
                    }
                }
            }
            IsLoaded = true;
        }

        /// <summary>
        /// Writes the resources held to the test's resource file (a new file when it is missing); clearResources lets go
        /// of them once written. A test without a resource file path has none to write.
        /// </summary>
        public void SaveResources(bool clearResources)
        {
            if (!string.IsNullOrEmpty(_owner.ResourceFilePath))
            {
                string path = Path.Combine(_owner.ProjectRootPath ?? string.Empty, _owner.ResourceFilePath);
                using (ResXResourceWriter writer = new ResXResourceWriter(path))
                {
                    foreach (KeyValuePair<string, object> resource in _resources)
                    {
                        writer.AddResource(resource.Key, resource.Value);
                    }
                }
            }
            if (clearResources)
            {
                CleanResources();
            }
        }

        /// <summary>
        /// Lets go of the resources read (until they are read again).
        /// </summary>
        public void CleanResources()
        {
            _resources.Clear();
            IsLoaded = false;
        }
    }
}
