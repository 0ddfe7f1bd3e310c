using System;
using System.Drawing;
using System.IO;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging.Process;

namespace ArtOfTest.WebAii.Screenshot
{
    /// <summary>
    /// Pictures of a page taken through the browser's DevTools connection: a headless browser
    /// has no window to copy from, so the browser manager answers the Screenshot window action
    /// with the visible part of the page as a base64 PNG.
    /// </summary>
    internal static class DevToolsScreenshot
    {
        /// <summary>
        /// The visible part of the page (the content area), one pixel a CSS pixel.
        /// </summary>
        internal static Bitmap CaptureContent(Browser browser)
        {
            BrowserCommand response = browser.Action(BrowserActionType.WindowAction, WindowActionCommand.Screenshot.ToString(), null, false, false);
            using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(response.Response)))
            using (Image image = Image.FromStream(stream))
            {
                // Copied so that the bitmap does not depend on the stream.
                return new Bitmap(image);
            }
        }
    }
}
