using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// A test project: a folder holding its tests, test lists, data and results, its settings and its
    /// element repository.
    /// </summary>
    public class Project : INotifyPropertyChanged, Telerik.TestStudio.Interfaces.Storage.IDataTransport
    {
        private ElementsTree _elements;
        private string _name;
        private UserSettings _userSettings;

        /// <summary>
        /// Raised when the project's name or settings change (its tree node follows them).
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised with the progress messages of long tasks (loading, type resolution).
        /// </summary>
        public static event Action<string> TaskLogging;

        public static void FireTaskLoggingEvent(string message)
        {
            var handler = TaskLogging;
            if (handler != null)
                handler(message);
        }

        public Project(string projectFullPath)
        {
            ProjectFullPath = projectFullPath;
            Id = Guid.NewGuid();
            _name = Path.GetFileName(projectFullPath.TrimEnd('\\', '/'));
        }

        /// <summary>
        /// A project the host opens: its folder, the Visual Studio project that holds it (if any) and the language of
        /// its code files by name.
        /// </summary>
        public Project(IUIProject projectHost, string projectFullPath, string vsProjectPath, string vsProjectLanguage)
            : this(projectFullPath)
        {
            ProjectHost = projectHost;
            VsProjectPath = vsProjectPath;
            VsProjectLanguage = vsProjectLanguage;
        }

        public Guid Id { get; set; }

        /// <summary>
        /// The host that opened the project; null outside a host (the command-line runner).
        /// </summary>
        public IUIProject ProjectHost { get; private set; }

        /// <summary>
        /// The project settings (Settings.aiis).
        /// </summary>
        public UserSettings UserSettings
        {
            get { return _userSettings; }
            set
            {
                _userSettings = value;
                // The project is known by its settings' guid (the storage's project document, the scheduled jobs'
                // ProjectId); settings without one leave the id the project got.
                if (value != null && value.ProjectGuid != Guid.Empty)
                    Id = value.ProjectGuid;
                OnPropertyChanged("UserSettings");
            }
        }

        /// <summary>
        /// The project's name: its folder's name unless the host names it.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The providers of the open project; null while no host has loaded it through them.
        /// </summary>
        public ProjectDataManager DataManager { get; set; }

        /// <summary>
        /// The project's node in the host's project tree (its test lists, results, data and settings); null outside a host.
        /// </summary>
        public ProjectNode RootNode { get; set; }

        /// <summary>
        /// Set while the element repository is being loaded: the elements code is not regenerated meanwhile.
        /// </summary>
        public bool DisableProjectCodeGen { get; set; }

        /// <summary>
        /// The project settings have changes not yet saved.
        /// </summary>
        public bool IsDirty { get; set; }

        /// <summary>
        /// The project was upgraded from an older version while loading.
        /// </summary>
        public bool Upgraded { get; set; }

        /// <summary>
        /// Set once the older IDE's package has checked the project's references on loading a test of it, so that
        /// the project's other tests don't repeat the check.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool ChecksOnLoadPerformed { get; set; }

        /// <summary>
        /// The project's own path, which changes to the project itself are reported under: the Visual Studio project
        /// file when the project lives in one, else the project folder.
        /// </summary>
        public string ProjectFileFullPath
        {
            get { return string.IsNullOrEmpty(VsProjectPath) ? ProjectFullPath : VsProjectPath; }
        }

        /// <summary>
        /// The folder of the project.
        /// </summary>
        public string ProjectFullPath { get; set; }

        /// <summary>
        /// Path of the Visual Studio project that holds this test project, when it is hosted in one.
        /// </summary>
        public string VsProjectPath { get; set; }

        public string SolutionPath { get; set; }

        /// <summary>
        /// The project folder relative to the solution folder; the project folder itself when there is no
        /// solution.
        /// </summary>
        public string ProjectRelativePath
        {
            get
            {
                // A path set by the caller (the command-line runner, a cloud project) stands over the computed one.
                if (_projectRelativePath != null)
                    return _projectRelativePath;
                if (string.IsNullOrEmpty(SolutionPath))
                    return ProjectFullPath;
                string solutionFolder = Path.GetDirectoryName(SolutionPath).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
                return ProjectFullPath.StartsWith(solutionFolder, StringComparison.OrdinalIgnoreCase)
                    ? ProjectFullPath.Substring(solutionFolder.Length)
                    : ProjectFullPath;
            }
            set { _projectRelativePath = value; }
        }
        private string _projectRelativePath;

        /// <summary>
        /// Reads the test file at path (null when the file cannot be read as a test).
        /// </summary>
        public static Test LoadTest(string path)
        {
            FileOpenResult result;
            return TestFileHandler.LoadFromDisk(path, out result) as Test;
        }

        /// <summary>
        /// The tests the host holds loaded in the project (the older IDE's package loads each test its tip is given and
        /// reloads it when its file changed).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<Test> Tests { get; } = new List<Test>();

        /// <summary>
        /// Reads the test file at path (full path) as a test of this project; loadResult tells a missing or empty file
        /// from one that can't be read (null then). addToTests adds the test read to Tests.
        /// </summary>
        public Test GetTestFromPath(string path, out LoadTestResult loadResult, bool addToTests)
        {
            if (!File.Exists(path))
            {
                loadResult = LoadTestResult.FileNotFound;
                return null;
            }
            if (new FileInfo(path).Length == 0)
            {
                loadResult = LoadTestResult.EmptyFile;
                return null;
            }
            Test test = LoadTest(path);
            if (test == null)
            {
                loadResult = LoadTestResult.Error;
                return null;
            }
            loadResult = LoadTestResult.Success;
            test.Project = this;
            if (addToTests)
                Tests.Add(test);
            return test;
        }

        /// <summary>
        /// The project's tests read from their files (each test of the light project, read as it is reached; a file
        /// that can't be read as a test is left out). Written from its callers (the results view and pane, which look
        /// for the test a result ran). Not part of the project's document in the storage.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public IEnumerable<ArtOfTest.Common.Design.ProjectModel.TestBase> LoadedTests
        {
            get
            {
                return DataManager.LightProject.LightProjectElements.OfType<LightTest>()
                    .Select(t => LoadTest(t.Path))
                    .Where(t => t != null);
            }
        }

        /// <summary>
        /// The design project that holds the test file at testPath: the orchestrator's open project when the file lies
        /// in its folder, else null (written from the older IDE's editor pane and tip, which find a test's project by
        /// the test's path).
        /// </summary>
        public static Project GetProjectFromTestPath(string testPath)
        {
            Project project = Orchestrator.Current == null ? null : Orchestrator.Current.Project;
            if (project == null)
                return null;
            string folder = Path.GetFullPath(project.ProjectFullPath).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            return Path.GetFullPath(testPath).StartsWith(folder, StringComparison.OrdinalIgnoreCase) ? project : null;
        }

        /// <summary>
        /// The full path of a test's file: path (relative to the project) under the folder of the test's project.
        /// </summary>
        public static string GetFullPath(string path, Test test)
        {
            return Path.Combine(test.Project.ProjectFullPath, path);
        }

        /// <summary>
        /// The language of the project's code files by name ("CSharp", "VisualBasic" or "VB"), as the project
        /// settings, the Visual Studio project or the first code-behind file found tell it.
        /// </summary>
        public string VsProjectLanguage { get; set; }

        /// <summary>
        /// The language of the project's code files; NotSet until one is known.
        /// </summary>
        public CodeGenerationLanguage ProjectLanguage
        {
            get
            {
                if (string.Equals(VsProjectLanguage, "CSharp", StringComparison.OrdinalIgnoreCase))
                    return CodeGenerationLanguage.CSharp;
                if (string.Equals(VsProjectLanguage, "VisualBasic", StringComparison.OrdinalIgnoreCase)
                    || string.Equals(VsProjectLanguage, "VB", StringComparison.OrdinalIgnoreCase))
                    return CodeGenerationLanguage.VisualBasic;
                return CodeGenerationLanguage.NotSet;
            }
            set { VsProjectLanguage = value == CodeGenerationLanguage.NotSet ? null : value.ToString(); }
        }

        /// <summary>
        /// The version of the project's files; a new project has the one this build stamps into a test project
        /// (VersionConstants.ProjectVersion: the running assembly's version is no project version).
        /// </summary>
        public string Version { get; set; } = ArtOfTest.Common.Design.VersionConstants.ProjectVersion;

        /// <summary>
        /// The element repository of the project, created on first use.
        /// </summary>
        public ElementsTree Elements
        {
            get { return _elements ?? (_elements = new ElementsTree(this)); }
            set { _elements = value; }
        }

        public string GetProjectFolder()
        {
            return ProjectFullPath;
        }

        /// <summary>
        /// Packs the project's files into a zip in its Backup folder (Backup\Name_Version_yyyyMMddHHmmss.zip)
        /// before an upgrade.
        /// </summary>
        public void BackupProject()
        {
            string backupFolder = Path.Combine(ProjectFullPath, "Backup");
            Directory.CreateDirectory(backupFolder);
            string zipName = string.Format("{0}_{1}_{2:yyyyMMddHHmmss}.zip", Path.GetFileName(ProjectFullPath.TrimEnd('\\', '/')), Version, DateTime.Now);
            ProjectUpgrader.BackupProjectToZip(ProjectFullPath, Path.Combine(backupFolder, zipName));
        }

        /// <summary>
        /// Raised when the element repository changed and the generated elements code is out of date.
        /// </summary>
        public event EventHandler ElementsCodeChanged;

        public void RegenerateElementsCode()
        {
            if (DisableProjectCodeGen)
                return;
            var handler = ElementsCodeChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reads the project settings from the settings file (Settings.aiis) in the project folder.
        /// </summary>
        public void LoadSettings()
        {
            UserSettings = new FileHandler<UserSettings>().LoadFromDisk(Path.Combine(ProjectFullPath, UserSettings.SETTINGS_FILENAME), true);
        }

        /// <summary>
        /// Opens the project outside the IDE (the scheduling service's runs): its settings and the tree of its folder.
        /// </summary>
        public void Load()
        {
            LoadSettings();
            RootNode = new ProjectNode(ProjectFullPath, this);
        }

        /// <summary>
        /// The elements code file generated from the project's elements (Pages.g.cs, or Pages.g.vb in a Visual Basic
        /// project) in the project folder, the file the data manager keeps out of source control.
        /// </summary>
        public string GetElementsCodeFilePath()
        {
            return Path.Combine(ProjectFullPath, ProjectLanguage == CodeGenerationLanguage.VisualBasic ? "Pages.g.vb" : "Pages.g.cs");
        }

        /// <summary>
        /// The project's code files (code-behind of tests and other code files, of the project's language), outside the
        /// hidden and excluded folders; with skipInDevelopment, those of tests and files marked in development are left
        /// out.
        /// </summary>
        public List<string> GetCodeFiles(bool skipInDevelopment)
        {
            string extension = ProjectLanguage == CodeGenerationLanguage.VisualBasic ? ".vb" : ".cs";
            var files = new List<string>();
            foreach (string file in Directory.GetFiles(ProjectFullPath, "*" + extension, SearchOption.AllDirectories))
            {
                string relative = file.Substring(ProjectFullPath.Length).TrimStart('\\', '/');
                string[] segments = relative.Split('\\', '/');
                if (segments.Length > 1 && LightTestsProvider.HIDDEN_FOLDERS_LOWER.Contains(segments[0].ToLower()))
                    continue;
                if (UserSettings.ExcludedFiles.Any(excluded => relative.StartsWith(excluded, StringComparison.OrdinalIgnoreCase)))
                    continue;
                // A test's code-behind (Name.tstest.cs) is in development with its test.
                string owner = relative.Substring(0, relative.Length - extension.Length);
                if (skipInDevelopment && UserSettings.InDevelopmentFiles.Any(dev => string.Equals(dev, relative, StringComparison.OrdinalIgnoreCase)
                                                                                   || string.Equals(dev, owner, StringComparison.OrdinalIgnoreCase)))
                    continue;
                files.Add(file);
            }
            return files;
        }

        /// <summary>
        /// The assembly Compile writes: AssemblyName.dll in the project's output folder (bin when none is set).
        /// </summary>
        public string CompiledAssemblyPath
        {
            get
            {
                string outputFolder = ArtOfTest.WebAii.Design.Execution.CommandLineHelper.GetBinaryFolder(this, ProjectFullPath);
                return Path.Combine(outputFolder, UserSettings.AssemblyName + ".dll");
            }
        }

        /// <summary>
        /// Compiles the project's code files (coded steps and other code) through CodeDom into AssemblyName.dll in the
        /// output folder (bin when none is set), against the framework, the design assembly and the project's references.
        /// </summary>
        public CompilerResults Compile(bool skipInDevelopment = false)
        {
            string outputFolder = ArtOfTest.WebAii.Design.Execution.CommandLineHelper.GetBinaryFolder(this, ProjectFullPath);
            Directory.CreateDirectory(outputFolder);

            var parameters = new CompilerParameters
            {
                OutputAssembly = CompiledAssemblyPath,
                GenerateExecutable = false,
                GenerateInMemory = false,
                IncludeDebugInformation = true
            };
            var references = new List<string> { "System.dll", "System.Core.dll", "System.Data.dll", "System.Xml.dll",
                typeof(ArtOfTest.WebAii.Core.Manager).Assembly.Location, typeof(Project).Assembly.Location };
            references.AddRange(UserSettings.ProjectReferences.Select(reference => ResolveReference(reference, outputFolder)));
            // Each assembly once: the settings list the framework assemblies again by name.
            foreach (string reference in references.GroupBy(r => Path.GetFileName(r), StringComparer.OrdinalIgnoreCase).Select(g => g.First()))
            {
                parameters.ReferencedAssemblies.Add(reference);
            }

            using (CodeDomProvider provider = CodeDomProvider.CreateProvider(ProjectLanguage == CodeGenerationLanguage.VisualBasic ? "VisualBasic" : "CSharp"))
            {
                return provider.CompileAssemblyFromFile(parameters, GetCodeFiles(skipInDevelopment).ToArray());
            }
        }

        /// <summary>
        /// A reference is a file (relative to the project folder, or found in the output folder) or an assembly name:
        /// one of the framework's (global assembly cache) by its file name, which the compiler finds, another by the
        /// file the running program loads it from.
        /// </summary>
        private string ResolveReference(string reference, string outputFolder)
        {
            if (reference.EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
            {
                string inProject = Path.Combine(ProjectFullPath, reference);
                if (File.Exists(inProject))
                    return inProject;
                string inOutput = Path.Combine(outputFolder, Path.GetFileName(reference));
                return File.Exists(inOutput) ? inOutput : reference;
            }

            string fileName = new AssemblyName(reference).Name + ".dll";
            try
            {
                Assembly assembly = Assembly.Load(reference);
                return assembly.GlobalAssemblyCache ? fileName : assembly.Location;
            }
            catch (IOException)
            {
                return fileName;
            }
        }
    }
}
