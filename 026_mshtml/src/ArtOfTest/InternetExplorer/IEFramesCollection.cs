using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using ArtOfTest.ShDocVw;
using mshtml;

namespace ArtOfTest.InternetExplorer
{
    /// <summary>
    /// A frame or iframe of the page: the browser that hosts its document, the element that holds it in its
    /// parent's document and that parent (null for a frame of the top document).
    /// </summary>
    public class IEFrame
    {
        public IEFrame(IWebBrowser2 frame, IHTMLElement element, IEFrame parent, string tagName, int tagIndex)
        {
            Frame = frame;
            Element = element;
            Parent = parent;
            TagName = tagName;
            TagIndex = tagIndex;
        }

        public IWebBrowser2 Frame { get; private set; }

        public IHTMLElement Element { get; private set; }

        public IEFrame Parent { get; private set; }

        /// <summary>The tag and its occurrence among the same tags of the parent document.</summary>
        public string TagName { get; private set; }

        public int TagIndex { get; private set; }

        /// <summary>IE's unique id of the frame element (uniqueID).</summary>
        public string UniqueId
        {
            get
            {
                IHTMLUniqueName unique = Element as IHTMLUniqueName;
                return unique == null ? string.Empty : unique.uniqueID;
            }
        }

        /// <summary>The testStudioTag attribute of the frame element, empty when it has none.</summary>
        public string TestStudioTag
        {
            get { return Element.getAttribute("testStudioTag", 0) as string ?? string.Empty; }
        }
    }

    /// <summary>
    /// The visible frames and iframes of a page, nested ones after their parent, as the command processor
    /// rebuilds them for each command.
    /// </summary>
    internal class IEFramesCollection : List<IEFrame>
    {
        private static readonly string[] FrameTags = new string[] { "frame", "iframe" };

        public void BuildFrames(IHTMLDocument2 parentDocument)
        {
            BuildFrames(parentDocument, null);
        }

        private void BuildFrames(IHTMLDocument2 document, IEFrame parent)
        {
            IHTMLDocument3 document3 = document as IHTMLDocument3;
            if (document3 == null)
            {
                return;
            }

            foreach (string tag in FrameTags)
            {
                IHTMLElementCollection elements = document3.getElementsByTagName(tag);
                for (int i = 0; i < elements.length; i++)
                {
                    IHTMLElement element = elements.item(i, i);
                    // the frame elements of IE are browsers of their own.
                    IWebBrowser2 browser = element as IWebBrowser2;
                    if (browser == null)
                    {
                        continue;
                    }

                    IEFrame frame = new IEFrame(browser, element, parent, tag, i);
                    Rectangle rect = GetFrameRectangle(frame);
                    if (rect.Width > 0 && rect.Height > 0)
                    {
                        Add(frame);
                    }

                    try
                    {
                        IHTMLDocument2 frameDocument = browser.Document as IHTMLDocument2;
                        if (frameDocument != null)
                        {
                            BuildFrames(frameDocument, frame);
                        }
                    }
                    catch (COMException)
                    {
                        // a frame of another domain: its document is not ours to read.
                    }
                    catch (UnauthorizedAccessException)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// The frame element's rectangle in the top window's client area: its bounding rectangle in its own
        /// document moved by the rectangles of the frames that hold it.
        /// </summary>
        public Rectangle GetFrameRectangle(IEFrame frame)
        {
            IHTMLRect rect = ((IHTMLElement2)frame.Element).getBoundingClientRect();
            int left = rect.left;
            int top = rect.top;
            int width = rect.right - rect.left;
            int height = rect.bottom - rect.top;
            for (IEFrame parent = frame.Parent; parent != null; parent = parent.Parent)
            {
                IHTMLRect parentRect = ((IHTMLElement2)parent.Element).getBoundingClientRect();
                left += parentRect.left;
                top += parentRect.top;
            }

            return new Rectangle(left, top, width, height);
        }

        /// <summary>Lets go of the COM objects of every frame.</summary>
        public void ReleaseAll()
        {
            foreach (IEFrame frame in this)
            {
                if (Marshal.IsComObject(frame.Frame))
                {
                    Marshal.ReleaseComObject(frame.Frame);
                }
            }
        }
    }
}
