using System;
using System.Collections.Generic;
using System.IO;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using Newtonsoft.Json;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// A test list (.aiilist, kept in the project's TestLists folder): the tests it runs (or, for a
    /// dynamic list, the filter that picks them from the project), its type, owner and run settings.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    [Serializable]
    public class TestList : Telerik.TestStudio.Interfaces.Storage.IDataTransport
    {
        private List<TestInfo> _tests = new List<TestInfo>();
        private Settings _settings = new Settings();

        public TestList()
        {
            Id = Guid.NewGuid();
        }

        public TestList(string testListName)
            : this()
        {
            TestListName = testListName;
        }

        [JsonProperty]
        public Guid Id { get; set; }

        /// <summary>
        /// The id as text, as the storage and the scheduling jobs name a list.
        /// </summary>
        public string TestListId
        {
            get { return Id.ToString(); }
        }

        [JsonProperty]
        public Guid ProjectId { get; set; }

        [JsonProperty]
        public string TestListName { get; set; }

        [JsonProperty]
        public string OwnerName { get; set; }

        [JsonProperty]
        public TestListType ListType { get; set; }

        /// <summary>
        /// The filter of a dynamic list; a regular list has none and runs its Tests.
        /// </summary>
        [JsonProperty]
        public Filter Filter { get; set; }

        public bool IsDynamic
        {
            get { return Filter != null; }
        }

        [JsonProperty]
        public List<TestInfo> Tests
        {
            get { return _tests; }
            set { _tests = value ?? new List<TestInfo>(); }
        }

        [JsonProperty]
        public Settings Settings
        {
            get { return _settings; }
            set { _settings = value ?? new Settings(); }
        }

        /// <summary>
        /// The folder the list was read from (not saved).
        /// </summary>
        public string ProjectPath { get; set; }

        /// <summary>
        /// A copy under a new name and id; it shares the tests, filter and settings of this list.
        /// </summary>
        public TestList Clone(string newName)
        {
            TestList clone = (TestList)MemberwiseClone();
            clone.Id = Guid.NewGuid();
            clone.TestListName = newName;
            return clone;
        }

        public static TestList LoadFromFile(string path)
        {
            TestList list = new FileHandler<TestList>().LoadFromDisk(path);
            list.ProjectPath = Path.GetDirectoryName(Path.GetFullPath(path));
            return list;
        }

        /// <summary>
        /// The project folder of a list file: the nearest folder above it holding the project settings
        /// (Settings.aiis), else the folder above the list's TestLists folder.
        /// </summary>
        public static string GetProjectRootPath(string testListPath)
        {
            string listFolder = Path.GetDirectoryName(Path.GetFullPath(testListPath));
            for (string folder = listFolder; !string.IsNullOrEmpty(folder); folder = Path.GetDirectoryName(folder))
            {
                if (File.Exists(Path.Combine(folder, "Settings.aiis")))
                    return folder;
            }
            return Path.GetDirectoryName(listFolder);
        }
    }
}
