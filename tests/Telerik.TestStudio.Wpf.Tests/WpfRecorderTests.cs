using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.UI;
using Xunit;

namespace Telerik.TestStudio.Wpf.Tests
{
    /// <summary>
    /// The host's recorder of WPF applications (092's WpfRecorderWindowManager, which the WPF package creates for the
    /// host's Recorders), reached as the package's Record command reaches it: through 009's recorders' controller.
    /// </summary>
    public class WpfRecorderTests : IDisposable
    {
        private readonly Orchestrator _previous = Orchestrator.Current;
        private readonly WpfRecorderWindowManager _recorder = new WpfRecorderWindowManager();
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "WpfApp_" + Guid.NewGuid().ToString("N"));

        public WpfRecorderTests()
        {
            Orchestrator.Current = new Orchestrator();
            Orchestrator.Current.Recorders[TestType.Wpf] = _recorder;
        }

        public void Dispose()
        {
            _recorder.Manager.Dispose();
            Orchestrator.Current = _previous;
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Record with no recorder connected: the test's application is launched through the framework's Manager (here a
        /// script that leaves a file when it runs); its windows can't be connected on this machine (the native connector
        /// is Windows'), so the callback gets the error instead of a host and no recorder is active.
        /// </summary>
        [Fact]
        public void EnsureActiveRecordingApplication_LaunchesTheApplicationThroughTheFrameworksManager()
        {
            Directory.CreateDirectory(_folder);
            string application = Path.Combine(_folder, "Calculator.exe");
            File.WriteAllText(application, "#!/bin/sh\ntouch \"$0.started\"\n");
            Process.Start("chmod", "+x " + application).WaitForExit();
            IAutomationHost connected = null;
            string error = null;
            var done = new ManualResetEvent(false);

            RecordersController.EnsureActiveRecordingApplication((host, e) => { connected = host; error = e; done.Set(); }, application);

            Assert.True(done.WaitOne(60000));
            Assert.Null(connected);
            Assert.Contains("Manager.LaunchNewApplication", error);
            Assert.False(_recorder.IsActive);
            for (int i = 0; i < 100 && !File.Exists(application + ".started"); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(File.Exists(application + ".started"));
        }
    }
}
