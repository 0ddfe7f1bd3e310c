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
        /// Lets go of the resources read (until they are read again).
        /// </summary>
        public void CleanResources()
        {
            _resources.Clear();
            IsLoaded = false;
        }
    }
}
