namespace ArtOfTest.WebAiiVSIP.ProjectModel
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using Microsoft.VisualStudio.TestTools.Common;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.ProjectModel;

    /// <summary>
    /// The IDE side of the open test project (the package's OpenProject makes it, CloseProject shuts it down): the
    /// design project of the IDE project that holds the tests, the tests it loads or creates for the tip, the IDE
    /// project's build output a test runs from, and the source-control checks before a test file is edited or saved.
    /// It is the designer's host (009's IUIProject, the orchestrator's UIProject, the editor control's IUIProject): the
    /// host members that don't depend on the IDE (code service, status, special folders, test events) are the
    /// project host's (StandaloneHost); those the IDE does itself (the build output, adding a file) are its own.
    /// </summary>
    internal class VSProject : StandaloneHost, IUIProject
    {
        /// <summary>
        /// The assemblies a test project must reference for its tests and their code-behind to build.
        /// </summary>
        static readonly string[] RequiredReferences = { "ArtOfTest.WebAii", "ArtOfTest.WebAii.Design" };

        ArtOfTest.WebAii.Design.ProjectModel.Project _project;

        /// <summary>
        /// True once CreateOrLoadProject has loaded the design project of an IDE project.
        /// </summary>
        internal bool IsLoaded
        {
            get { return _project != null; }
        }

        /// <summary>
        /// Set while an editor saves a test under another name, so that the IDE project's reload in between does not
        /// unload the design project.
        /// </summary>
        internal bool DisableProjectUnload { get; set; }

        /// <summary>
        /// Loads the design project of the IDE project that holds the test at location (its folder, settings and
        /// language), unless that project is loaded already, and makes it the orchestrator's open project.
        /// </summary>
        internal void CreateOrLoadProject(ProjectData projectData, string location)
        {
            EnvDTE.Project owner = VSProjHelper.GetOwnerProject(location);
            string vsProjectPath = owner != null ? owner.FullName : location;
            if (_project != null && string.Equals(_project.VsProjectPath, vsProjectPath, StringComparison.OrdinalIgnoreCase))
                return;

            string language = owner != null && owner.CodeModel != null && owner.CodeModel.Language == EnvDTE.CodeModelLanguageConstants.vsCMLanguageVB
                ? "VisualBasic" : "CSharp";
            _project = new ArtOfTest.WebAii.Design.ProjectModel.Project(this, Path.GetDirectoryName(vsProjectPath), vsProjectPath, language);
            _project.Load();
            Orchestrator.Current.Project = _project;
        }

        /// <summary>
        /// The test at testPath: read from its file when it exists (created false; a file that can't be read as a
        /// test gives a test of its name and path in error), else a new test named after the file and saved there
        /// (created true). Either belongs to the open design project and, once per path, is one of the tests it holds loaded (its Tests,
        /// which the tip's reload and the test element's failed load go through).
        /// </summary>
        internal Test CreateOrLoadTest(string testPath, out bool created)
        {
            Test test;
            if (File.Exists(testPath))
            {
                test = ArtOfTest.WebAii.Design.ProjectModel.Project.LoadTest(testPath)
                    ?? new Test(Path.GetFileNameWithoutExtension(testPath), GetProjectRelativePath(testPath)) { InError = true };
                created = false;
            }
            else
            {
                test = new Test(Path.GetFileNameWithoutExtension(testPath), GetProjectRelativePath(testPath));
                created = true;
            }
            test.Project = _project;
            if (_project != null)
            {
                _project.Tests.RemoveAll(t => string.Equals(t.Path, test.Path, StringComparison.OrdinalIgnoreCase));
                _project.Tests.Add(test);
            }
            if (created)
            {
                string warning;
                TestFileHandler.SaveToDisk(test, out warning, _project);
            }
            return test;
        }

        string GetProjectRelativePath(string path)
        {
            string folder = _project.ProjectFullPath.TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            return path.StartsWith(folder, StringComparison.OrdinalIgnoreCase) ? path.Substring(folder.Length) : path;
        }

        /// <summary>
        /// Adds the references that the project's tests need and it lacks.
        /// </summary>
        internal void CheckForMissingReferences(EnvDTE.Project project)
        {
            VSLangProj.VSProject vsProject = project == null ? null : project.Object as VSLangProj.VSProject;
            if (vsProject == null)
                return;
            foreach (string reference in RequiredReferences)
            {
                if (vsProject.References.Find(reference) == null)
                    VSProjHelper.AddReference(project, reference);
            }
        }

        /// <summary>
        /// The build output folder (of the active configuration) of the IDE project that holds the file.
        /// </summary>
        public new string GetOutputFolder(string filePath)
        {
            EnvDTE.Project owner = VSProjHelper.GetOwnerProject(filePath);
            string outputPath = (string)owner.ConfigurationManager.ActiveConfiguration.Properties.Item("OutputPath").Value;
            return Path.Combine(Path.GetDirectoryName(owner.FullName), outputPath);
        }

        /// <summary>
        /// The assembly file name the IDE project that holds the file builds.
        /// </summary>
        public new string GetOutputFileName(string filePath)
        {
            EnvDTE.Project owner = VSProjHelper.GetOwnerProject(filePath);
            return (string)owner.Properties.Item("OutputFileName").Value;
        }

        /// <summary>
        /// Adds an existing file (a data file the designer made in the project's folder) to the IDE project of the open
        /// design project.
        /// </summary>
        public new void AddFile(string location)
        {
            if (SelectedProject != null)
                VSProjHelper.AddFileToProject(location, SelectedProject);
        }

        /// <summary>
        /// Offers the test files and data files in the project's folder that no IDE project holds yet (made outside the
        /// IDE, or left out of it) for import, and adds those the user keeps ticked to the project's IDE project. The
        /// editor asks once after a project opened (WebAiiTestEditorPane.ForceImportCheck).
        /// </summary>
        internal void PerformImportPrompt(ArtOfTest.WebAii.Design.ProjectModel.Project project)
        {
            if (project == null || !Directory.Exists(project.ProjectFullPath))
                return;
            string dataFolder = GetSpecialFolder(project, SpecialFolders.Data);
            int folderLength = project.ProjectFullPath.TrimEnd('\\', '/').Length + 1;
            List<string> testFiles = new List<string>();
            List<string> dataFiles = new List<string>();
            foreach (string file in Directory.GetFiles(project.ProjectFullPath, "*.tstest", SearchOption.AllDirectories))
            {
                if (VSProjHelper.GetOwnerProject(file) == null)
                    testFiles.Add(file.Substring(folderLength));
            }
            if (Directory.Exists(dataFolder))
            {
                foreach (string file in Directory.GetFiles(dataFolder, "*", SearchOption.AllDirectories))
                {
                    if (VSProjHelper.GetOwnerProject(file) == null)
                        dataFiles.Add(file.Substring(folderLength));
                }
            }
            if (testFiles.Count == 0 && dataFiles.Count == 0)
                return;
            foreach (string file in ArtOfTest.WebAii.Design.UI.ImportPrompt.Show(testFiles, dataFiles))
                VSProjHelper.AddFileToProject(file, project);
        }

        /// <summary>
        /// Asks the IDE (its source control) whether the files may be edited; false when the user or source control
        /// refuses.
        /// </summary>
        internal bool NotifyEdit(List<string> files)
        {
            IVsQueryEditQuerySave2 queryEdit = Package.GetGlobalService(typeof(SVsQueryEditQuerySave)) as IVsQueryEditQuerySave2;
            if (queryEdit == null)
                return true;
            uint result;
            uint outFlags;
            int hr = queryEdit.QueryEditFiles(0, files.Count, files.ToArray(), null, null, out result, out outFlags);
            return ErrorHandler.Succeeded(hr) && result == (uint)tagVSQueryEditResult.QER_EditOK;
        }

        /// <summary>
        /// Asks the IDE (its source control) whether the files may be saved; false when the user or source control
        /// refuses.
        /// </summary>
        internal bool NotifySave(List<string> files)
        {
            IVsQueryEditQuerySave2 querySave = Package.GetGlobalService(typeof(SVsQueryEditQuerySave)) as IVsQueryEditQuerySave2;
            if (querySave == null)
                return true;
            uint result;
            int hr = querySave.QuerySaveFiles(0, files.Count, files.ToArray(), null, null, out result);
            return ErrorHandler.Succeeded(hr) && result == (uint)tagVSQuerySaveResult.QSR_SaveOK;
        }

        /// <summary>
        /// Closes the design project (the last IDE project closed) and ends the project host (its recorder host).
        /// </summary>
        internal new void ShutDown()
        {
            if (Orchestrator.Current != null && Orchestrator.Current.Project == _project)
                Orchestrator.Current.Project = null;
            _project = null;
            base.ShutDown();
        }
    }
}
