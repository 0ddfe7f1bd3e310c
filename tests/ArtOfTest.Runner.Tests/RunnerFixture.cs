using System;
using System.Diagnostics;
using System.IO;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using Tests.Shared;
using Xunit;

namespace ArtOfTest.Runner.Tests
{
    // Runs the command-line runner (ArtOfTest.Runner.exe under Mono, or its CommandLineRunner in this process) with the
    // settings of a ChromiumHost (tests/Shared/ChromiumHost.cs), the same for the runs in this process and for the
    // runner's processes, which inherit the environment. The example project is copied to its temporary folder and its
    // pages are served on 127.0.0.1.
    public sealed class RunnerFixture : ChromiumHost
    {
        // The test classes of the runner share one fixture: with a second one in the process (a new registry folder,
        // MONO_REGISTRY_PATH) the runner's next runs found no browser ("Chrome browser is not installed").
        public const string Collection = "Runner";

        public RunnerFixture()
            : base("runner-tests")
        {
            Project = Path.Combine(Root, "RunnerProject");
            CopyFolder(ExampleFolder(), Project);
            foreach (string page in Directory.GetFiles(Path.Combine(Project, "Pages")))
            {
                AddPage(Path.GetFileName(page), File.ReadAllText(page));
            }

            // The list's settings name the pages' free port as the base URL, against which the tests' steps navigate
            // (the model's files are read here once their types are indexed, as a runner's construction does).
            new CommandLineRunner();
            ListPath = Path.Combine(Project, "TestLists", "Both.aiilist");
            TestList list = TestList.LoadFromFile(ListPath);
            list.Settings.Web.BaseUrl = BaseUrl.TrimEnd('/');
            new FileHandler<TestList>().SaveToDisk(ListPath, list);
        }

        // The copy of the example project.
        public string Project { get; }

        // Its test list.
        public string ListPath { get; }

        // The list's run settings, read anew for each run.
        public Settings ReadSettings()
        {
            return TestList.LoadFromFile(ListPath).Settings;
        }

        // Starts the runner with the arguments (its output redirected; backslashes in its paths mapped).
        public Process Start(params string[] args)
        {
            return Process.Start(RunnerProcess.StartInfo(args));
        }

        // Runs the runner with the arguments; its exit code and what it wrote.
        public int Run(out string output, params string[] args)
        {
            return RunnerProcess.Run(RunnerProcess.StartInfo(args), out output);
        }

        private static void CopyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            }
            foreach (string dir in Directory.GetDirectories(from))
            {
                CopyFolder(dir, Path.Combine(to, Path.GetFileName(dir)));
            }
        }
    }

    [CollectionDefinition(RunnerFixture.Collection)]
    public sealed class RunnerCollection : ICollectionFixture<RunnerFixture>
    {
    }
}
