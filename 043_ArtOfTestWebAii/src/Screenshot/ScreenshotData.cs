/*
 * Pairs a captured image, which may be null, with the desktop bounds at capture time. Dispose
 * frees the image and clears both properties, so they read null afterwards.
 */
using System;
using System.Drawing;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Screenshot
{
    internal class ScreenshotData : IDisposable
    {
        internal ScreenshotData(Image image, DesktopBounds bounds)
        {
            Image = image;
            Bounds = bounds;
        }

        public Image Image { get; private set; }

        public DesktopBounds Bounds { get; private set; }

        public void Dispose()
        {
            Image?.Dispose();
            Image = null;
            Bounds = null;
        }
    }
}
