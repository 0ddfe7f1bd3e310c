/*
 * Keeps a rolling cache of per-window screenshots, so an image can be looked up for a past moment
 * and not only taken live. A one-shot 500 ms timer, started in Activate, posts each capture onto
 * the dispatcher thread and re-arms itself only after that capture ends. As a result, captures
 * never overlap, and they stop once Deactivate drops the timer. Each capture encodes every
 * non-minimized browser, WPF and desktop window that yields a bitmap as PNG bytes into the next
 * slot of an eight-slot ring, overwriting the oldest. GetScreenshot serves a fresh capture, a
 * pinned round, or the cached round closest to the requested time, and PinArea and
 * InvalidatePinnedArea set and clear that pin.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Timers;
using System.Windows.Threading;
using ArtOfTest.Common;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Screenshot
{
    internal class CacheStrategy : IScreenshotStrategy
    {
        private Dispatcher dispatcher;
        /// <summary>
        /// Copied once at construction, so managers added to the source list later are not seen by
        /// this instance.
        /// </summary>
        private readonly Manager[] managers;
        private System.Timers.Timer timer;
        private DesktopBounds desktopBounds;
        private Bitmap desktopImage;
        /// <summary>
        /// Index of the newest slot. CaptureScreenshot advances it before writing, so
        /// screenshots[pointer] is the latest round. It starts at 0, so the first capture lands in
        /// slot 1.
        /// </summary>
        private int pointer;
        /// <summary>
        /// Rectangle.Empty means nothing is pinned.
        /// </summary>
        private Rectangle pinnedArea;
        private List<WindowImage> pinnedScreenshot;
        /// <summary>
        /// Ring of the last eight capture rounds; null slots are unused or cleared.
        /// </summary>
        private ScreenshotData[] screenshots = new ScreenshotData[8];

        public CacheStrategy(Dispatcher dispatcher, IEnumerable<Manager> managers)
        {
            this.dispatcher = dispatcher;
            this.managers = managers.ToArray();
        }

        /// <summary>
        /// Runs on a thread-pool thread. The capture is marshalled to the dispatcher and the timer
        /// restarted afterwards, so the next tick comes 500 ms after this capture ends. If
        /// Deactivate has nulled the timer meanwhile, the loop stops.
        /// </summary>
        private void On_Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            dispatcher.BeginInvoke(new Action(() =>
            {
                CaptureScreenshot();
                timer?.Start();
            }));
        }

        /// <summary>
        /// Collects the windows of every manager's browsers, WPF application windows and desktop
        /// application windows, in that group order, leaving out minimized ones.
        /// </summary>
        private Window[] GetWindowsToCapture()
        {
            IEnumerable<Window> browserWindows = managers.SelectMany(m => m.Browsers
                .Select(b => b.Window)
                .Where(w => !w.IsMinimized));
            IEnumerable<Window> wpfWindows = managers.SelectMany(m => m.Applications
                .SelectMany(a => a.Windows.Select(w => w.Window))
                .Where(w => !w.IsMinimized));
            IEnumerable<Window> desktopWindows = managers.SelectMany(m => m.DesktopApplications
                .SelectMany(a => a.Windows.Select(w => w.NativeWindow))
                .Where(w => !w.IsMinimized));
            return browserWindows.Concat(wpfWindows).Concat(desktopWindows).ToArray();
        }

        private void CaptureScreenshot()
        {
            try
            {
                // Wraps around: with eight slots, pointer 7 becomes 0 and that oldest round is
                // overwritten.
                pointer = (pointer + 1) % screenshots.Length;
                Window[] windows = GetWindowsToCapture();
                // One UTC timestamp, taken before any window is captured, is stamped on the whole
                // round.
                DateTime timestamp = DateTime.UtcNow;
                List<WindowImage> images = new List<WindowImage>();
                foreach (Window window in windows)
                {
                    using (Bitmap bitmap = window.GetBitmap())
                    using (MemoryStream stream = new MemoryStream())
                    {
                        // A window that gives no bitmap is left out of this round; disposing a
                        // null using variable does nothing.
                        if (bitmap == null)
                        {
                            continue;
                        }
                        // Stored as PNG bytes, so the cache keeps no GDI bitmap alive between
                        // captures.
                        bitmap.Save(stream, ImageFormat.Png);
                        images.Add(new WindowImage { WindowHandle = window.Handle, ImageBytes = stream.ToArray() });
                    }
                }
                screenshots[pointer] = new ScreenshotData { Timestamp = timestamp, WindowImages = images };
            }
            catch (Exception ex)
            {
                // A failed capture is logged and swallowed, so the timer callback still re-arms
                // the timer.
                TraceInfo.Error.WriteException(ex, null);
            }
        }

        private void ClearScreenshotCache()
        {
            for (int i = 0; i < screenshots.Length; i++)
            {
                screenshots[i] = null;
            }
        }

        /// <summary>
        /// Resolves the image for a window in this order. A time of DateTime.MaxValue gets a fresh
        /// capture; an elementRectangle equal to the pinned area gets the pinned round once;
        /// anything else gets the cached round closest to time. Any miss falls back to a fresh
        /// capture. Null is returned for a null window, or when even the fresh capture has no image
        /// for it.
        /// </summary>
        public Image GetScreenshot(Window window, Rectangle elementRectangle, DateTime time)
        {
            if (window == null)
            {
                return null;
            }

            byte[] imageBytes = null;
            if (time == DateTime.MaxValue)
            {
                CaptureScreenshot();
                ScreenshotData latest = screenshots[pointer];
                imageBytes = latest == null
                    ? null
                    : latest.WindowImages.FirstOrDefault(wi => wi.WindowHandle == window.Handle)?.ImageBytes;
            }
            else if (elementRectangle == pinnedArea && pinnedScreenshot != null)
            {
                // The pin is one-shot: both pin fields are cleared after serving, so the next call
                // with the same rectangle uses the time search.
                List<WindowImage> pinned = pinnedScreenshot;
                imageBytes = pinned == null
                    ? null
                    : pinned.FirstOrDefault(wi => wi.WindowHandle == window.Handle)?.ImageBytes;
                pinnedScreenshot = null;
                pinnedArea = Rectangle.Empty;
            }
            else
            {
                // Finds the newest round at or before time that holds this window. Flattening
                // keeps newest-first order, so an older round is used when newer ones lack the
                // window. Example: with rounds at 1.0 s, 1.5 s and 2.0 s and time 1.7 s, the
                // search tries 1.5 s, then 1.0 s.
                WindowImage image = screenshots
                    .Where(s => s != null && s.Timestamp <= time)
                    .OrderByDescending(s => s.Timestamp)
                    .SelectMany(s => s.WindowImages)
                    .FirstOrDefault(wi => wi.WindowHandle == window.Handle);
                if (image == null)
                {
                    // Nothing exists at or before time, so the earliest later round is used
                    // instead; with time 0.5 s in the example above, that is 1.0 s.
                    image = screenshots
                        .Where(s => s != null && s.Timestamp > time)
                        .OrderBy(s => s.Timestamp)
                        .SelectMany(s => s.WindowImages)
                        .FirstOrDefault(wi => wi.WindowHandle == window.Handle);
                }
                imageBytes = image != null ? image.ImageBytes : null;
            }

            // Also reached when a pinned round lacks this window.
            if (imageBytes == null)
            {
                CaptureScreenshot();
                ScreenshotData latest = screenshots[pointer];
                imageBytes = latest == null
                    ? null
                    : latest.WindowImages.FirstOrDefault(wi => wi.WindowHandle == window.Handle)?.ImageBytes;
            }

            if (imageBytes == null)
            {
                return null;
            }

            // Image.FromStream needs its stream kept open for the image's lifetime, so a copy that
            // does not depend on the stream is returned.
            using (MemoryStream stream = new MemoryStream(imageBytes))
            using (Image source = Image.FromStream(stream))
            {
                return new Bitmap(source);
            }
        }

        /// <summary>
        /// The timer is one-shot (AutoReset false) and On_Timer_Elapsed re-arms it, so the first
        /// capture comes 500 ms after this call. A failure before the timer starts, such as a
        /// non-positive desktop size for the Bitmap, is reported and leaves no capture loop
        /// running.
        /// </summary>
        public void Activate(DesktopBounds desktopBounds)
        {
            this.desktopBounds = desktopBounds;
            try
            {
                int width = desktopBounds.VirtualDesktopRectangle.Width;
                int height = desktopBounds.VirtualDesktopRectangle.Height;
                desktopImage = new Bitmap(width, height, PixelFormat.Format24bppRgb);
                timer = new System.Timers.Timer();
                timer.Elapsed += On_Timer_Elapsed;
                timer.AutoReset = false;
                timer.Interval = 500d;
                timer.Start();
            }
            catch (Exception ex)
            {
                TraceInfo.Framework.ReportException(ex, null);
            }
        }

        /// <summary>
        /// Disposing and nulling the timer stops the loop; a capture already queued on the
        /// dispatcher then skips its restart.
        /// </summary>
        public void Deactivate()
        {
            timer?.Dispose();
            timer = null;
            ClearScreenshotCache();
            pinnedArea = Rectangle.Empty;
            pinnedScreenshot = null;
            desktopImage?.Dispose();
            desktopImage = null;
        }

        /// <summary>
        /// Picks the round to serve later for this area: the newest cached round strictly earlier
        /// than timestamp. A capture is taken first when nothing is pinned, and a call repeating
        /// the already pinned area keeps the earlier choice. If no round is older than timestamp,
        /// the area is recorded but pinnedScreenshot stays null, so GetScreenshot ignores the pin.
        /// </summary>
        public void PinArea(Rectangle area, DateTime timestamp)
        {
            if (pinnedArea == Rectangle.Empty)
            {
                CaptureScreenshot();
            }
            if (pinnedArea != area)
            {
                pinnedScreenshot = screenshots
                    .Where(s => s != null && s.Timestamp < timestamp)
                    .OrderByDescending(s => s.Timestamp)
                    .FirstOrDefault()?.WindowImages;
                pinnedArea = area;
            }
        }

        /// <summary>
        /// Drops the pin and captures at once, so the ring holds an image from after this call.
        /// </summary>
        public void InvalidatePinnedArea()
        {
            pinnedArea = Rectangle.Empty;
            pinnedScreenshot = null;
            CaptureScreenshot();
        }

        /// <summary>
        /// One capture round: the shared UTC time plus one PNG per captured window.
        /// </summary>
        private class ScreenshotData
        {
            public DateTime Timestamp;
            public List<WindowImage> WindowImages;
        }

        /// <summary>
        /// PNG bytes of one window, keyed by its native handle for lookup in GetScreenshot.
        /// </summary>
        private class WindowImage
        {
            public IntPtr WindowHandle;
            public byte[] ImageBytes;
        }
    }
}
