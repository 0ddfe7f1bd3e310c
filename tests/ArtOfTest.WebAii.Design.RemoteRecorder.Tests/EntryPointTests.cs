using System;
using System.Reflection;
using Xunit;

namespace ArtOfTest.WebAii.Design.RemoteRecorder.Tests
{
    /// <summary>
    /// The web recorder window (009's internal RecorderWindowManager) injects its recorders as "assembly path?type": each must be a class of the recorder's
    /// assembly with the static Connect(string) the injector calls.
    /// </summary>
    public class EntryPointTests
    {
        [Theory]
        [InlineData("RemoteRecorder")]
        [InlineData("OOBRemoteRecorder")]
        [InlineData("RunToStepRemoteRecorder")]
        [InlineData("HtmlPopupRemoteRecorder")]
        [InlineData("ProxyRecordingHost")]
        public void Each_injected_entry_point_has_a_static_Connect(string entryPoint)
        {
            Type recorderWindow = typeof(Orchestrator).Assembly.GetType("ArtOfTest.WebAii.Design.RecorderWindowManager", true);
            string[] parts = ((string)recorderWindow.GetProperty(entryPoint).GetValue(null)).Split('?');

            Type type = Assembly.LoadFrom(parts[0]).GetType(parts[1]);

            Assert.NotNull(type);
            Assert.NotNull(type.GetMethod("Connect", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string) }, null));
        }
    }
}
