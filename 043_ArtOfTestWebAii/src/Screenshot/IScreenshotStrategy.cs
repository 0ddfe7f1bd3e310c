/*
 * Contract for capturing an area of a window as an image for a timestamp. A strategy is activated
 * with desktop bounds and later deactivated. It can pin an area for a timestamp and later drop
 * that pin.
 */
using System;
using ArtOfTest.Common.Win32;
using System.Drawing;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Screenshot
{
    internal interface IScreenshotStrategy
    {
        Image GetScreenshot(Window window, Rectangle area, DateTime timestamp);

        void Activate(DesktopBounds desktopBounds);

        void Deactivate();

        void PinArea(Rectangle area, DateTime timestamp);

        void InvalidatePinnedArea();
    }
}
