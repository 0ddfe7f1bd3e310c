using System;
using System.Threading;
using ArtOfTest.InternetExplorer;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;
using ArtOfTest.WebAii.Messaging.Process;
using mshtml;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The IE recording surface's pieces that run without IE: a browser command handed to the thread that runs it
    /// (BrowserCommandWorkItem), and the surface's documents kept by their frame's unique id
    /// (UniqueKeyedFramesCollection).
    /// </summary>
    public class WebRecordingSurfaceTests
    {
        /// <summary>A frame element of a page as IE gives it: its uniqueID.</summary>
        private class FrameElement : IHTMLElement, IHTMLUniqueName
        {
            public FrameElement(string uniqueId) { uniqueID = uniqueId; }
            public string uniqueID { get; private set; }
            public string tagName { get { return "IFRAME"; } }
            public IHTMLElement parentElement { get { return null; } }
            public dynamic document { get { return null; } }
            public string innerText { get { return string.Empty; } }
            public string outerHTML { get { return "<iframe></iframe>"; } }
            public int offsetLeft { get { return 0; } }
            public int offsetTop { get { return 0; } }
            public int offsetWidth { get { return 0; } }
            public int offsetHeight { get { return 0; } }
            public object getAttribute(string strAttributeName, int lFlags) { return null; }
            public void setAttribute(string strAttributeName, object AttributeValue, int lFlags) { }
            public void scrollIntoView(object varargStart) { }
            public void click() { }
        }

        private static HtmlDocumentReference Document(string uniqueId, string frameUniqueId)
        {
            HtmlDocumentReference reference = new HtmlDocumentReference();
            reference.uniqueId = uniqueId;
            if (frameUniqueId != null)
                reference.Frame = new IEFrame(null, new FrameElement(frameUniqueId), null, "iframe", 0);
            return reference;
        }

        // Job: the caller hands a command to the browser's thread and waits; that thread answers and completes it,
        // and the caller reads the answer.
        [Fact]
        public void A_command_handed_to_another_thread_comes_back_with_its_response()
        {
            BrowserCommand command = new BrowserCommand();
            BrowserCommandWorkItem item = new BrowserCommandWorkItem(command, null, null);
            BrowserCommand answer = new BrowserCommand();

            Thread worker = new Thread(() =>
            {
                item.Response = answer;
                item.SetCompleted();
            });
            worker.Start();

            Assert.True(item.WaitUntilComplete(5000));
            Assert.Same(command, item.Command);
            Assert.Same(answer, item.Response);
            worker.Join();
        }

        // Rule: a wait gives up when the command is not completed in time, and one completion releases one wait only.
        [Fact]
        public void One_completion_releases_one_wait_and_a_wait_without_it_times_out()
        {
            BrowserCommandWorkItem item = new BrowserCommandWorkItem(new BrowserCommand(), null, null);

            Assert.False(item.WaitUntilComplete(10));
            item.SetCompleted();
            Assert.True(item.WaitUntilComplete(10));
            Assert.False(item.WaitUntilComplete(10));
        }

        // Job: the surface keeps each attached document by its unique id and lists the frames' unique ids in the
        // order they were attached; the top document, which has no frame, adds none.
        [Fact]
        public void Documents_are_kept_by_id_and_only_frames_list_their_unique_ids()
        {
            UniqueKeyedFramesCollection documents = new UniqueKeyedFramesCollection();
            documents.Add(Document("top", null));
            documents.Add(Document("f1", "ms__id3"));
            documents.Add(Document("f2", "ms__id7"));

            Assert.Equal(3, documents.Count);
            Assert.Equal("ms__id3", documents["f1"].Frame.UniqueId);
            Assert.Equal(new[] { "ms__id3", "ms__id7" }, documents.FrameUniqueIds);
        }

        // Rule: a second document under the same id is refused, and clearing the surface's documents clears the
        // frames' ids with them.
        [Fact]
        public void A_repeated_id_is_refused_and_clearing_empties_the_frame_ids()
        {
            UniqueKeyedFramesCollection documents = new UniqueKeyedFramesCollection();
            documents.Add(Document("f1", "ms__id3"));

            Assert.Throws<ArgumentException>(() => documents.Add(Document("f1", "ms__id4")));

            documents.Clear();
            Assert.Empty(documents);
            Assert.Empty(documents.FrameUniqueIds);
        }
    }
}
