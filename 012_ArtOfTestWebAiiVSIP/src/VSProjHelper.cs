using System;
using System.IO;
using EnvDTE;
using Microsoft.VisualStudio.Shell;

namespace ArtOfTest.WebAiiVSIP
{
    /// <summary>
    /// Finds and changes the IDE's projects (through its automation model, DTE): the project of a project file,
    /// the project that holds a file, references and files added to a project.
    /// </summary>
    internal static class VSProjHelper
    {
        private static DTE Dte
        {
            get { return (DTE)Package.GetGlobalService(typeof(DTE)); }
        }

        /// <summary>
        /// The open solution's project whose file is fullPathToProjFile (compared without regard to case); null with none.
        /// </summary>
        internal static EnvDTE.Project GetProject(string fullPathToProjFile)
        {
            foreach (EnvDTE.Project project in Dte.Solution.Projects)
            {
                if (string.Equals(project.FullName, fullPathToProjFile, StringComparison.OrdinalIgnoreCase))
                    return project;
            }
            return null;
        }

        /// <summary>
        /// The project that holds the file; null when no project of the solution holds it.
        /// </summary>
        internal static EnvDTE.Project GetOwnerProject(string filePath)
        {
            ProjectItem item = Dte.Solution.FindProjectItem(filePath);
            return item == null ? null : item.ContainingProject;
        }

        /// <summary>
        /// Adds a reference (an assembly name or path) to the project; false when the project is no .NET project
        /// or the IDE refuses the reference.
        /// </summary>
        internal static bool AddReference(EnvDTE.Project project, string reference)
        {
            VSLangProj.VSProject vsProject = project == null ? null : project.Object as VSLangProj.VSProject;
            if (vsProject == null)
                return false;
            try
            {
                vsProject.References.Add(reference);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The unit-test code file of a test (named after it, beside the test's file, in the project's language): the
        /// IDE project's item when the file is there already, else one made from the IDE's item template of the unit-test
        /// framework and language (the package's installed templates, WebAii + framework + Test) in the test's folder.
        /// Null when the template made no such file; throws when the IDE has no such template or no project holds the test.
        /// </summary>
        internal static ProjectItem AddFileFromTemplate(string name, ArtOfTest.Common.Design.CodeGeneration.CodeGenerationLanguage lang,
            ArtOfTest.Common.Design.ProjectModel.UnitTestType unitType, ArtOfTest.WebAii.Design.ProjectModel.Test test)
        {
            bool vb = lang == ArtOfTest.Common.Design.CodeGeneration.CodeGenerationLanguage.VisualBasic;
            string fileName = name + "UnitTest" + (vb ? ".vb" : ".cs");
            string testPath = test.GetFullPath((ArtOfTest.WebAii.Design.ProjectModel.Project)test.Project);
            string filePath = Path.Combine(Path.GetDirectoryName(testPath), fileName);
            ProjectItem item = Dte.Solution.FindProjectItem(filePath);
            if (item != null)
                return item;
            string template = ((EnvDTE80.Solution2)Dte.Solution).GetProjectItemTemplate("WebAii" + unitType + "Test", vb ? "VisualBasic" : "CSharp");
            Dte.Solution.FindProjectItem(testPath).Collection.AddFromTemplate(template, fileName);
            return Dte.Solution.FindProjectItem(filePath);
        }

        /// <summary>
        /// Adds the file to the IDE project of the test project (the project whose file is its VsProjectPath), unless
        /// a project of the solution already holds it.
        /// </summary>
        internal static void AddFileToProject(string filePath, ArtOfTest.WebAii.Design.ProjectModel.Project project)
        {
            string fullPath = Path.Combine(project.ProjectFullPath, filePath);
            if (Dte.Solution.FindProjectItem(fullPath) != null)
                return;
            EnvDTE.Project owner = GetProject(project.VsProjectPath);
            if (owner != null)
                owner.ProjectItems.AddFromFile(fullPath);
        }

        /// <summary>
        /// The test's code-behind file (the test's file with the project language's extension) read through the IDE's
        /// code model; with create, a missing one is first written from the code-behind template of the project's
        /// language and the test's type and added to the test's IDE project. Null when there is no such file or no
        /// project of the solution holds it.
        /// </summary>
        internal static WebAiiTestCode LoadCodeBehindFile(string testFullPath, bool create, ArtOfTest.WebAii.Design.ProjectModel.Test test)
        {
            string codeBehindPath = testFullPath + Path.GetExtension(test.CodeBehindFilePath);
            if (create && !File.Exists(codeBehindPath))
            {
                File.WriteAllText(codeBehindPath, ArtOfTest.WebAii.Design.CodeGeneration.TestCode.GetCodeTemplate(test));
                AddFileToProject(test.CodeBehindFilePath, (ArtOfTest.WebAii.Design.ProjectModel.Project)test.Project);
            }
            if (!File.Exists(codeBehindPath))
                return null;
            ProjectItem item = Dte.Solution.FindProjectItem(codeBehindPath);
            return item == null ? null : new WebAiiTestCode(item, codeBehindPath);
        }
    }
}
