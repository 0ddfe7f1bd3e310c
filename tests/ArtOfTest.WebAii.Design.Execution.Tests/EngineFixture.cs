using System;
using System.IO;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.ProjectModel;
using Tests.Shared;
using Xunit;

namespace ArtOfTest.WebAii.Design.Execution.Tests
{
    // A project folder for the engine's runs, with the settings for headless Chromium and the page server of a
    // ChromiumHost (tests/Shared/ChromiumHost.cs).
    public sealed class EngineFixture : ChromiumHost
    {
        public EngineFixture()
            : base("engine-tests")
        {
            ProjectFolder = Path.Combine(Root, "Project");
            Directory.CreateDirectory(Path.Combine(ProjectFolder, "bin"));
        }

        public string ProjectFolder { get; }

        // Runs the test as the command-line runner hands it over (manual execution of an ExecuteTestCommand, no
        // design-time browser) in headless Chromium. A run without a desktop session (headless) has no dialogs to
        // watch, and the engine refuses to monitor them there: monitoring is off unless asked for.
        public TestResult Run(Test test, bool monitorDialogs = false)
        {
            Settings settings = new Settings();
            settings.Web.DefaultBrowser = BrowserType.ChromeHeadless;
            settings.CreateLogFile = false;
            settings.DisableDialogMonitoring = !monitorDialogs;
            settings.ClientReadyTimeout = 30000;
            settings.ExecuteCommandTimeout = 30000;
            ExecuteTestCommand command = new ExecuteTestCommand(test, settings, new DesignTimeExecutionParams(),
                Path.Combine(ProjectFolder, "bin"), ProjectFolder, ExecutionType.ManualExecution,
                Guid.Empty, Guid.Empty, IntPtr.Zero, new DebuggerOptions(), wasHtmlFile: false, vsOptions: null);
            return ExecutionEngine.ExecuteTest(command).TestResult;
        }
    }

    // The engine's test classes share one fixture and run one after another: the engine keeps its run in static
    // state, and Mono reads the registry folder (MONO_REGISTRY_PATH) once, so a second host's registry settings
    // would not be seen.
    [CollectionDefinition(Name)]
    public sealed class EngineCollection : ICollectionFixture<EngineFixture>
    {
        public const string Name = "Engine";
    }
}
