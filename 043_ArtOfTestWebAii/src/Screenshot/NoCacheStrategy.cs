/*
 * Screenshot strategy with no cache and no background work. Every request captures the window
 * live, ignoring the requested area and time. Pinning, activation and deactivation do nothing
 * beyond storing the desktop bounds.
 */
using System;
using System.Drawing;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Screenshot
{
    internal class NoCacheStrategy : IScreenshotStrategy
    {
        private DesktopBounds desktopBounds;

        public NoCacheStrategy()
        {
        }

        public Image GetScreenshot(Window window, Rectangle area, DateTime timestamp)
        {
            return window?.GetBitmap();
        }

        public void Activate(DesktopBounds desktopBounds)
        {
            this.desktopBounds = desktopBounds;
        }

        public void Deactivate()
        {
        }

        public void PinArea(Rectangle area, DateTime timestamp)
        {
        }

        public void InvalidatePinnedArea()
        {
        }
    }
}
