/*
 * Forms the root of the project tree. It stores the project directory's full path as its name,
 * answers ContainingProject with itself and holds the host directly, so every node below reaches
 * the host and repository through it. The full constructor creates the test list and results
 * folders when they are missing, builds the test list, results, data and settings child nodes, and
 * then listens to project property changes. A new project name renames the directory, and a
 * settings change is passed to the host for the project path.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using Telerik.TestStudio.BaseUI.Common;
using Telerik.Windows.Controls;
using ArtOfTest.Common.SourceControl;
using ArtOfTest.WebAii.Design;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// Represents the actual project that the IDE works with
    /// </summary>
    public class ProjectNode : FolderNode
    {
        /// <summary>
        /// Looked up and cached on first use of SourceControlStatus. The project's status is read
        /// from and written to this element.
        /// </summary>
        private LightProject _root;
        private Project _project;
        private SettingsNode _settings;
        private DataFolderNode _data;
        private TestListFolderNode _testLists;
        private ResultsFolderNode _results;

        #region constructors
        /// <summary>
        /// Ctor - Creates a new Project node.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="path"></param>
        public ProjectNode(FileBasedNodeCollection parent, string path)
            : base(parent, path)
        {
            // Replaces the leaf name the base constructor stored, so Filename holds the full path
            // passed in and FilePath can return it as is.
            Filename = path;
        }

        /// <summary>
        /// Creates a new project node based on the Project object model class
        /// </summary>
        /// <param name="project"></param>
        public ProjectNode(string path, Project project)
            : this(null, path)
        {
            _project = project;
        }

        /// <summary>
        /// Of the constructors, only this one sets the host, builds the fixed child nodes and
        /// subscribes to project changes.
        /// </summary>
        public ProjectNode(StandaloneHost host, string path, Project project)
            : this(path, project)
        {
            Host = host;
            // FilePath is already valid here because the chained constructor stored the full path
            // in Filename.
            PrepareLegacyTestListAndResultNodes();

            if (_project != null)
            {
                _project.PropertyChanged += new PropertyChangedEventHandler(_project_PropertyChanged);
            }
        }
        #endregion

        public Project Project
        {
            get
            {
                return _project;
            }
        }

        public override ProjectNode ContainingProject
        {
            get
            {
                return this;
            }
        }

        public override StandaloneHost Host
        {
            get
            {
                // Returns the stored host directly. The base getter asks ContainingProject.Host,
                // and since ContainingProject is this node, that would call this getter again
                // without end.
                return m_host;
            }
            protected set
            {
                base.Host = value;
            }
        }

        public override string FriendlyName
        {
            get
            {
                return base.FriendlyName;
            }
            set
            {
                // An empty name or an unchanged name does nothing, so a Name event matching the
                // current folder name causes no move.
                if (string.IsNullOrEmpty(value) || FriendlyName == value)
                    return;

                // The directory is captured before the rename, while Filename still holds the full
                // path.
                string path = Path.GetDirectoryName(Filename);
                base.FriendlyName = value;

                // A name equal to the requested one is taken to mean the inherited rename took
                // effect.
                if (string.Equals(FriendlyName, value))
                {
                    // Path.Combine returns its second part unchanged when that part is rooted, so
                    // the directory is prefixed only when Filename holds a bare name. For example,
                    // "C:\Projects" plus "New" gives "C:\Projects\New".
                    Filename = System.IO.Path.Combine(path, Filename);
                }

                // The code service is given the current Filename even when the rename did not take
                // effect.
                Host.CodeService.UpdateFileWatcherPath(Project, Filename);
            }
        }

        public override string FilePath
        {
            // Filename already holds the full path, so no parent path is combined.
            get { return Filename; }
        }

        public override SourceControlStatus SourceControlStatus
        {
            get
            {
                // The first LightProject among the data manager's elements is found once and
                // cached. Later reads and writes go straight to it.
                if (_root == null)
                    _root = this.Project.DataManager.LightProject.LightProjectElements.OfType<LightProject>().FirstOrDefault();

                return _root.SourceControlStatus;
            }
            internal set
            {
                if (_root == null)
                    _root = this.Project.DataManager.LightProject.LightProjectElements.OfType<LightProject>().FirstOrDefault();

                _root.SourceControlStatus = value;
            }
        }

        void _project_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A user settings change is passed to the host's EditControlledFile for the project
            // path, and is skipped when no host is set.
            if ("UserSettings".Equals(e.PropertyName))
            {
                if (Host != null)
                    Host.EditControlledFile(Repository, FilePath, false);
            }
            
            else if ("Name".Equals(e.PropertyName))
            {
                // Mirrors a project rename onto the node, which moves the directory through the
                // FriendlyName setter.
                FriendlyName = Project.Name;
            }
        }

        public SettingsNode Settings
        {
            get
            {
                return _settings;
            }
            private set
            {
                _settings = value;
            }
        }

        public DataFolderNode Data
        {
            get
            {
                return _data;
            }
            private set
            {
                if (_data != value)
                {
                    _data = value;
                }
            }
        }

        public TestListFolderNode TestLists
        {
            get
            {
                return _testLists;
            }
            // Unlike Data and Results, this node can be replaced from elsewhere in the assembly.
            internal set
            {
                if (_testLists != value)
                {
                    _testLists = value;
                }
            }
        }

        public ResultsFolderNode Results
        {
            get
            {
                return _results;
            }
            private set
            {
                if (_results != value)
                {
                    _results = value;
                }
            }
        }

        /// <summary>
        /// Creates the test list and results folders if missing and sets up the child nodes.
        /// </summary>
        private void PrepareLegacyTestListAndResultNodes()
        {
            string testlists = Path.Combine(FilePath, TestListFolderNode.TESTLISTSFOLDER_FILENAME);
            if (!Directory.Exists(testlists))
            {
                // The path is passed by ref, so whatever value CreateFolder leaves in it is the
                // path the node is built with.
                SafeFileOperations.CreateFolder(ref testlists);

            }

            TestLists = new TestListFolderNode(this, testlists);




            string results = Path.Combine(FilePath, ResultsFolderNode.RESULTSFOLDER_FILENAME);
            if (!Directory.Exists(results))
            {
                SafeFileOperations.CreateFolder(ref results);
            }

            Results = new ResultsFolderNode(this, results);



            // The data folder is neither checked nor created here. Its node is built for the path
            // either way.
            string dataFile = Path.Combine(FilePath, DataFolderNode.DATAFOLDER_FILENAME);
            Data = new DataFolderNode(this, dataFile);
            // Filename is used here instead of FilePath, which for a project node yields the same
            // full path.
            Settings = new SettingsNode(this, Path.Combine(this.Filename, UserSettings.SETTINGS_FILENAME));
           
        }
    }
}
