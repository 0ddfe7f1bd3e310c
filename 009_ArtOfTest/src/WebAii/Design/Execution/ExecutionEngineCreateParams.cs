using System;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.BugTracking;
using ArtOfTest.WebAii.Design.Execution.Profiler;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.Common.Design;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// What the execution engine is created with (ExecutionEngine.InitializeWeb/InitializeWpf) and
    /// its execution context keeps: the test, the settings, the kind of run, its first and last
    /// step, the folders, the debugger options, the browser or application to attach to, the
    /// profiler and bug-tracker configurations and the remote storage of the results.
    /// </summary>
    internal class ExecutionEngineCreateParams
    {
        public Test Test { get; set; }

        public TestType TestType { get; set; }

        public Settings Settings { get; set; }

        public ExecutionType ExecutionType { get; set; }

        public Guid FirstStepGuid { get; set; }

        public Guid LastStepGuid { get; set; }

        public string DeploymentDirectory { get; set; }

        public string BinariesFolder { get; set; }

        public DebuggerOptions DebuggerOptions { get; set; }

        /// <summary>
        /// The window of a browser or application to attach to instead of launching one.
        /// </summary>
        public IntPtr BrowserHwnd { get; set; }

        public ExistingBrowserInfo ExistingBrowserInfo { get; set; }

        public ProfilerMetadataConfigurationSet ProfilerConfiguration { get; set; }

        public BugConfigurationSet BugConfiguration { get; set; }

        public Uri RemoteStorageUri { get; set; }

        /// <summary>
        /// The process of the WPF application the engine launched or attached to.
        /// </summary>
        public int Pid { get; set; }

        /// <summary>
        /// The WPF application a WPF test launches: the settings' default application when the
        /// test uses it, else the test's own.
        /// </summary>
        public string WpfAppPath
        {
            get
            {
                if (Test == null)
                {
                    return null;
                }
                if (Test.UseDefaultWpfAppPath)
                {
                    return Settings == null || Settings.Wpf == null ? null : Settings.Wpf.DefaultApplicationPath;
                }
                return Test.WpfAppPath;
            }
        }
    }
}
