using System;
using System.Collections.Generic;
using System.Drawing;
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
    /// (BrowserCommandWorkItem), the surface's documents kept by their frame's unique id
    /// (UniqueKeyedFramesCollection), and a Silverlight plug-in's rectangle without its borders.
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

        /// <summary>The computed style IE gives an element: its properties by name.</summary>
        private class ComputedStyle : IHTMLCurrentStyle
        {
            public readonly Dictionary<string, string> Values = new Dictionary<string, string>();
            public object getAttribute(string strAttributeName, int lFlags = 0)
            {
                string value;
                return Values.TryGetValue(strAttributeName, out value) ? value : null;
            }
        }

        /// <summary>A plug-in's element with its computed style.</summary>
        private class PluginElement : FrameElement, IHTMLElement2
        {
            public PluginElement(ComputedStyle style) : base("ms__id1") { currentStyle = style; }
            public IHTMLCurrentStyle currentStyle { get; private set; }
            public int clientWidth { get { return 0; } }
            public int clientHeight { get { return 0; } }
            public int scrollLeft { get; set; }
            public int scrollTop { get; set; }
            public void focus() { }
            public IHTMLRect getBoundingClientRect() { return null; }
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
    
        // Rule: a plug-in's left and top borders move its content's origin inward and shrink it, its right and
        // bottom borders only shrink it, and a side whose border style is none keeps its place.
        [Theory]
        [InlineData("solid", "solid", 13, 23, 95, 45)]
        [InlineData("none", "solid", 10, 20, 98, 48)]
        [InlineData("solid", "none", 13, 23, 97, 47)]
        public void A_plugins_borders_are_cut_from_its_rectangle(string leftTopStyle, string rightBottomStyle,
            int x, int y, int width, int height)
        {
            ComputedStyle style = new ComputedStyle();
            style.Values["borderLeftStyle"] = leftTopStyle;
            style.Values["borderTopStyle"] = leftTopStyle;
            style.Values["borderRightStyle"] = rightBottomStyle;
            style.Values["borderBottomStyle"] = rightBottomStyle;
            style.Values["borderLeftWidth"] = "3";
            style.Values["borderTopWidth"] = "3";
            style.Values["borderRightWidth"] = "thin";
            style.Values["borderBottomWidth"] = "thin";

            Rectangle r = SilverlightHighlightStrategy.StripBorders(new PluginElement(style), new Rectangle(10, 20, 100, 50));

            Assert.Equal(new Rectangle(x, y, width, height), r);
        }
    }
}
