using System.IO;
using Autofac;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// Prepares a project outside the designer for a command-line run: its settings, its binary
    /// folder and the tests provider that tells whether its code needs compiling.
    /// </summary>
    public static class CommandLineHelper
    {
        /// <summary>
        /// Loads the project in projectPath (its Settings.aiis) the way the designer prepares it:
        /// language, version (the current one when the settings name none), solution folder (the folder above
        /// the project) and name.
        /// </summary>
        public static Project PrepareProject(string projectPath)
        {
            Project project = new Project(projectPath);
            project.LoadSettings();
            project.Version = project.UserSettings.ProjectVersion ?? project.Version;
            project.VsProjectLanguage = project.UserSettings.ProjectLanguage.ToString();
            if (string.IsNullOrEmpty(project.SolutionPath))
                project.SolutionPath = Path.GetDirectoryName(projectPath);
            project.Name = Path.GetFileName(projectPath);
            return project;
        }

        /// <summary>
        /// The folder the project's code is compiled into: the output folder of the project
        /// settings (relative to the project, or absolute), else bin, as Project.Compile writes it.
        /// </summary>
        public static string GetBinaryFolder(Project project, string projectPath)
        {
            return Path.Combine(projectPath, project.UserSettings.OutputFolder ?? "bin");
        }

        /// <summary>
        /// A tests provider loaded with the project's tests, knowing the project's compiled assembly. Outside the
        /// designer it gets a container of its own with what loading asks of it: a progress reporter (no one
        /// watches it here) and the tests provider that the test upgrader uses.
        /// </summary>
        public static LightTestsProvider CreateTestProvider(string projectPath, Project project, string binaryFolder)
        {
            ContainerBuilder builder = new ContainerBuilder();
            builder.RegisterType<DataProgressReportingService>().Named<IDataProgressReportingService>(LightTestsProvider.PROGRESS_REPORTER_KEY).SingleInstance();
            builder.RegisterType<TestsProvider>().SingleInstance();
            LightTestsProvider provider = new LightTestsProvider();
            provider.AppContainer = builder.Build();
            provider.BinaryFilePath = Path.Combine(binaryFolder, project.UserSettings.AssemblyName + ".dll");
            provider.Load(project);
            return provider;
        }

        /// <summary>
        /// The project has code-behind files newer than its compiled assembly (or no assembly yet).
        /// </summary>
        public static bool NeedsToCompile(LightTestsProvider provider)
        {
            return provider.HasCodeToCompile();
        }
    }
}
