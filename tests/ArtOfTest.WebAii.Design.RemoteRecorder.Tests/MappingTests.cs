using System;
using System.Collections.Generic;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;
using Xunit;

namespace ArtOfTest.WebAii.Design.RemoteRecorder.Tests
{
    /// <summary>
    /// The host's mapping calls on a connected WPF recorder: it maps the placeholder elements it was given, each once,
    /// until each is mapped or deleted.
    /// </summary>
    public class MappingTests
    {
        [Fact]
        public void Mapping_lasts_while_placeholders_are_left()
        {
            IHtmlRecorderHostEventCallbacks recorder = new WpfRemoteRecorder(IntPtr.Zero);
            INodeData first = new RootNodeData();
            INodeData second = new RootNodeData();

            Assert.False(recorder.IsMapping());

            recorder.AddElementsForMapping(new List<INodeData>() { first, first, null });
            recorder.AddElementsForMapping(new List<INodeData>() { second });
            Assert.True(recorder.IsMapping());

            recorder.RemoveMappedElement(first);
            Assert.True(recorder.IsMapping());

            recorder.RemoveMappedElement(second);
            Assert.False(recorder.IsMapping());
        }
    }
}
