using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using ArtOfTest.Common;
using Telerik.TestStudio.Core.Common;
using ArtOfTest.WebAii.Design.Repository;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// Represents Folder node items on explorer tree
    /// </summary>
    public class FolderNode :FileBasedNodeCollection
    {
        #region Constructors
        /// <summary>
        /// Creates the FolderNode
        /// </summary>
        /// <param name="parent">parent node, cannot be null</param>
        /// <param name="path">folder path, cannot be null</param>
        public FolderNode(FileBasedNodeCollection parent, string path) 
            : base (parent, path)
        {

        }
        #endregion

        /// <summary>
        /// Indicates if this node will display its cloud status on the project tree
        /// </summary>
        public override bool DisplaysSourceControlStatus
        {
            get
            {
                // Always true: folders always show their source control status in the tree.
                return true;
            }
        }

        /// <summary>
        /// Lists this folder's path first, then, when recursive, every child's files; children are
        /// always asked recursively.
        /// </summary>
        public override List<string> GetAllFiles(bool recursive = true)
        {
            List<string> files = new List<string>();

            files.Add(FilePath);

            if (!recursive)
                return files;

            foreach(FileBasedNode n in Children)
            {
                files.AddRange(n.GetAllFiles());
            }
            return files;
        }

        /// <summary>
        /// The tests of this folder and its subfolders, read from their files (those that can't be read as tests are
        /// left out), each with the folder's project.
        /// </summary>
        public TestCollection GetTests()
        {
            TestCollection tests = new TestCollection();
            foreach (string file in GetAllFiles(true).Where(f => f.EndsWith(".tstest", StringComparison.OrdinalIgnoreCase)))
            {
                Test test = Project.LoadTest(file);
                if (test != null)
                {
                    test.Project = ContainingProject == null ? null : ContainingProject.Project;
                    tests.Add(test);
                }
            }
            return tests;
        }

        /// <summary>
        /// Children converted to project view items
        /// </summary>
        public ObservableCollection<FileBasedNode> ProjectViewChildren
        {
            get
            {
                return _projectViewChildren;
            }
        }

        private ObservableCollection<FileBasedNode> _projectViewChildren = new ObservableCollection<FileBasedNode>();

        /// <summary>
        /// Folder names that are never shown as ordinary folders in the tree; the results,
        /// test-list and API test folders get their own node types.
        /// </summary>
        internal static readonly string[] HIDDEN_FOLDERS = new string[]{ "bin","Properties","obj", "Backup", "TestResults", "$tf", ".vs", ".git", ".ts", "Data", "Profiler Configurations",
            ResultsFolderNode.RESULTSFOLDER_FILENAME, TestListFolderNode.TESTLISTSFOLDER_FILENAME, ApiTestingConstants.ApiTestsFolder };
    }
}
