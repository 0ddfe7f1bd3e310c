using System;
using System.IO;

using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// A test project: a folder holding its tests, test lists, data and results, its settings and its
    /// element repository.
    /// </summary>
    public class Project
    {
        private ElementsTree _elements;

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
        }

        public Guid Id { get; set; }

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
                if (string.IsNullOrEmpty(SolutionPath))
                    return ProjectFullPath;
                string solutionFolder = Path.GetDirectoryName(SolutionPath).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
                return ProjectFullPath.StartsWith(solutionFolder, StringComparison.OrdinalIgnoreCase)
                    ? ProjectFullPath.Substring(solutionFolder.Length)
                    : ProjectFullPath;
            }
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
        /// The version of the designer that wrote the project; a new project has the running one.
        /// </summary>
        public string Version { get; set; } = ArtOfTest.Common.Design.VersionConstants.DesignerVersion;

        /// <summary>
        /// The element repository of the project, created on first use.
        /// </summary>
        public ElementsTree Elements
        {
            get { return _elements ?? (_elements = new ElementsTree(this)); }
        }

        public string GetProjectFolder()
        {
            return ProjectFullPath;
        }

        /// <summary>
        /// Raised when the element repository changed and the generated elements code is out of date.
        /// </summary>
        public event EventHandler ElementsCodeChanged;

        public void RegenerateElementsCode()
        {
            var handler = ElementsCodeChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
