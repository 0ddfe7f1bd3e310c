using System;
using ArtOfTest.Common.Serialization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.UI.Scheduling;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// Helpers of the designer that joined the build on their own: the undo/redo history an editor keeps for an object,
    /// the parser through which the scheduling settings change the host or port of a service url, and a test machine with
    /// its browsers as older results keep it.
    /// </summary>
    public class DesignHelpersTests
    {
        [Fact]
        public void UndoAndRedo_ReplayAnEditorsActions_AndANewActionDropsTheRedoHistory()
        {
            object editor = new object();
            int value = 0;
            Assert.True(UndoRedoHelper.RegisterObject(editor));
            try
            {
                Action<DoUndoItem> add = item => value += (int)item.Data;
                Action<DoUndoItem> remove = item => value -= (int)item.Data;
                UndoRedoHelper.CreateDoUndoItem(5, add, remove, true, true, editor);
                UndoRedoHelper.CreateDoUndoItem(2, add, remove, true, true, editor);
                Assert.Equal(7, value);

                UndoRedoHelper.Undo(editor);
                Assert.Equal(5, value);
                UndoRedoHelper.Redo(editor);
                Assert.Equal(7, value);

                UndoRedoHelper.Undo(editor);
                UndoRedoHelper.CreateDoUndoItem(10, add, remove, true, true, editor);
                Assert.Equal(15, value);
                Assert.Equal(0, UndoRedoHelper.GetRedoCount(editor));
                Assert.Equal(2, UndoRedoHelper.GetUndoCount(editor));
            }
            finally
            {
                UndoRedoHelper.UnregisterObject(editor);
            }
        }

        [Theory]
        [InlineData("http://srv:8009/", "box", "9000", "http://box:9000/")]
        [InlineData("http://:8009/", "box", "8009", "http://box:8009/")]
        public void ServiceUrl_TakesANewHostAndPort(string url, string host, string port, string expected)
        {
            ServiceUrlParser parser = new ServiceUrlParser(url);
            parser.UpdateHostName(host);
            parser.UpdateHostPort(port);

            Assert.Equal(expected, parser.Url);
            Assert.Equal(host, parser.HostName);
            Assert.Equal(port, parser.Port);
        }

        [Fact]
        public void ServiceUrl_ReplacesAHostWithoutAPort_AndAPortWithoutASlash()
        {
            ServiceUrlParser host = new ServiceUrlParser("http://srv/");
            host.UpdateHostName("box");
            ServiceUrlParser port = new ServiceUrlParser("http://srv:8009");
            port.UpdateHostPort("9000");

            Assert.Equal("http://box/", host.Url);
            Assert.Equal("http://srv:9000", port.Url);
        }

        [Theory]
        [InlineData("http://srv:8009/", "port")]
        [InlineData("http://srv", "9000")]
        public void ServiceUrl_RefusesAPortThatIsNoNumber_OrAUrlWithoutOne(string url, string port)
        {
            Assert.Throws<ArgumentException>(() => new ServiceUrlParser(url).UpdateHostPort(port));
        }

        [Fact]
        public void TestMachine_WithItsBrowsers_ReadsBackFromTheResultsXml()
        {
#pragma warning disable 618
            Machine saved = new Machine
            {
                Id = Guid.NewGuid(),
                NetworkName = "box-7",
                OperatingSystem = "Windows 10",
                ServiceUri = "http://box-7:8009/",
                InstalledBrowsers = new[]
                {
                    new BrowserInformation { Type = BrowserType.FireFox, Version = "115.0", IsConfigured = true },
                    new BrowserInformation { Type = BrowserType.Chrome, Version = "120.0" },
                },
            };
            Machine read = XmlStore.ReadFromString<Machine>(XmlStore.SaveToString(saved));

            Assert.Equal(saved.Id, read.Id);
            Assert.Equal("box-7", read.NetworkName);
            Assert.Equal("http://box-7:8009/", read.ServiceUri);
            Assert.Equal(new[] { BrowserType.FireFox, BrowserType.Chrome }, Array.ConvertAll(read.InstalledBrowsers, b => b.Type));
            Assert.Equal("115.0", read.InstalledBrowsers[0].Version);
            Assert.True(read.InstalledBrowsers[0].IsConfigured);
#pragma warning restore 618
        }
    }
}
