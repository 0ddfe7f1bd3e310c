using System;
using System.Diagnostics;
using System.Threading;
using ArtOfTest.WebAii.Design.Execution;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// Controller mode: a runner (as ArtOfTest.Runner.exe with "controller" serves it) and the controller that attaches
    /// to its pipe, in one process.
    /// </summary>
    public class RemoteRunnerTests
    {
        [Fact]
        public void CompletedRunEndsTheRunnerAndTheController()
        {
            RemoteRunner runner = new RemoteRunner();
            Exception served = null;
            Thread thread = new Thread(() => { try { runner.Connect(10000); } catch (Exception ex) { served = ex; } });
            thread.Start();
            RunnerController controller = new RunnerController();
            ManualResetEvent exited = new ManualResetEvent(false);
            controller.Exited += (s, e) => exited.Set();

            Assert.True(controller.Attach(Process.GetCurrentProcess(), "ArtOfTest.Runner.{0}"));
            controller.RaiseRunCompleted();

            Assert.True(exited.WaitOne(10000));
            Assert.True(thread.Join(10000));
            Assert.Null(served);
            controller.Disconnect();
        }

        [Fact]
        public void RunnerWithoutControllerTimesOut()
        {
            Assert.Throws<TimeoutException>(() => new RemoteRunner().Connect(200));
        }

        [Fact]
        public void NoProcessToAttachTo()
        {
            Assert.False(new RunnerController().Attach(null, "ArtOfTest.Runner.{0}"));
        }
    }
}
