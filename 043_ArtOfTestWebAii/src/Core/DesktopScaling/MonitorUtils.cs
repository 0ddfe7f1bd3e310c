using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Win32;
using Telerik.TestingFramework.Interop.Win32;
using static Telerik.TestingFramework.Interop.Win32.Enums;
using HMONITOR = Telerik.TestingFramework.Interop.Win32.HMONITOR;

namespace ArtOfTest.WebAii.Core.DesktopScaling
{
    /// <summary>
    /// Static helpers that map rectangles and screenshots between the scaled coordinates a capture
    /// uses and each monitor's real bounds, based on the process DPI awareness.
    /// </summary>
    internal class MonitorUtils
    {
        private static readonly float DefaultScale = 1.0f;
        /// <summary>
        /// Below this OS version the process awareness is read with IsProcessDPIAware, so only
        /// Unaware or SystemDPIAware can result.
        /// </summary>
        private static readonly Version DpiAwarenessMinSupportedVersion = new Version(6, 3, 0, 0);
        private static readonly Version Win10Version = new Version(10, 0, 0, 0);
        public const int CCHDEVICENAME = 32;
        /// <summary>
        /// Device caps values for the desktop DC, plus the 96 DPI that counts as 100% scaling.
        /// </summary>
        private const int DPI_SCREEN_DEFAULT = 96;
        private const int VERTRES = 10;
        private const int LOGPIXELSY = 90;
        private const int DESKTOPVERTRES = 117;

        // We have added this method because there is a problem when we try to scale the primary screen which is also the max one.
        // In this case it's better to get the current windows scaling factor.
        // Last resort is the default DPI scale 96 or 100% scaling factor in Windows.
        public static float GetPrimaryMonitorScale()
        {
            POINTL point = new POINTL()
            {
                x = Screen.PrimaryScreen.Bounds.X,
                y = Screen.PrimaryScreen.Bounds.Y
            };

            // NEARESTMONITOR means a handle is returned even for a point between monitors.
            return GetScaleFactorForMonitor(USER32.MonitorFromPoint(point, DefaultMonitorCode.NEARESTMONITOR));
        }

        public static float GetMonitorScale(int x, int y)
        {
            POINTL point = new POINTL()
            {
                x = x,
                y = y
            };

            // A point outside every monitor still resolves to the nearest one, so any coordinates
            // give a scale.
            return GetScaleFactorForMonitor(USER32.MonitorFromPoint(point, DefaultMonitorCode.NEARESTMONITOR));
        }

        public static float GetScaleFactorForMonitor(HMONITOR hMon)
        {
            try
            {
                // Per-monitor percentages are only asked for on Windows 10 or later; older systems
                // fall back to one desktop-wide DPI.
                if (Environment.OSVersion.Version >= Win10Version)
                {
                    // A percentage such as 150 becomes 1.5; a failed HRESULT falls through to the
                    // default scale of 1.0.
                    uint result = 100;
                    if (SHCORE.GetScaleFactorForMonitor(hMon, out result) == HRESULT.S_OK)
                    {
                        return ((float)result) / 100;
                    }
                }
                else
                {
                    return GetDpiFromDeviceCaps();
                }
            }
            catch (Exception e)
            {
                TraceInfo.Error.ReportException(e, "Failed to get windows scaling factor.");
            }
            // Reached on failure or a non-S_OK result, so callers always get a usable scale, never
            // zero.
            return MonitorUtils.DefaultScale;
        }

        /// <summary>
        /// Returns the larger of two estimates: real over logical screen height, and LOGPIXELSY
        /// over 96. For example 1080/720 gives 1.5, and 144/96 also gives 1.5.
        /// </summary>
        private static float GetDpiFromDeviceCaps()
        {
            Graphics g = Graphics.FromHwnd(IntPtr.Zero);
            IntPtr desktop = g.GetHdc();
            int logicalScreenHeight = GDI32.GetDeviceCaps(desktop, VERTRES);
            int physicalScreenHeight = GDI32.GetDeviceCaps(desktop, DESKTOPVERTRES);
            int logPixelsY = GDI32.GetDeviceCaps(desktop, LOGPIXELSY);
            float currentDpiFromScreenHeight = ((float)physicalScreenHeight / (float)logicalScreenHeight);
            float defaultDpiScale = (float)logPixelsY / (float)DPI_SCREEN_DEFAULT;

            // The HDC must be released before the Graphics object is used again.
            g.ReleaseHdc(desktop);

            if (currentDpiFromScreenHeight > defaultDpiScale)
            {
                return currentDpiFromScreenHeight;
            }
            return defaultDpiScale;
        }

        /// <summary>
        /// Compares with case-sensitive ordinal equality, so the name must match the device name
        /// exactly.
        /// </summary>
        public static bool IsPrimaryDisplay(string name)
        {
            return name.Equals(Screen.PrimaryScreen.DeviceName);
        }

        /// <summary>
        /// Recalculates the dimensions of the selected area (rectangle) according to the original monitors scale.
        /// </summary>
        /// <param name="rectangle">The area that represents the part of a screenshot (image) that the user has selected. </param>
        /// <param name="desktopBounds">The desktop bounds when the selection action was take.</param>
        /// <returns>The rescaled selected area (rectangle).</returns>
        public static Rectangle ScaleRectangle(Rectangle rectangle, DesktopBounds desktopBounds)
        {
            // Find the screen where the selection was made.
            ScaledScreen matchingScreen = GetScreenByRectangle(rectangle, false, desktopBounds);

            // Happens when the rectangle does not overlap any screenshot rectangle, including a
            // zero-area rectangle.
            if (matchingScreen == null)
            {
                throw new Exception("No matching screen was found!");
            }

            // Converts to an offset inside the matching screen's scaled area, then divides by
            // WHScale to get real pixels. With scale 1.5, an offset of 300 maps to 200 past the
            // screen's real X.
            int newRectX = rectangle.X - desktopBounds.XOffset - matchingScreen.VirtualScreenRectangle.X;
            int scaledRectX = matchingScreen.OriginalScreenBounds.X + (int)(newRectX / matchingScreen.WHScale);

            int newRectY = rectangle.Y - desktopBounds.YOffset - matchingScreen.VirtualScreenRectangle.Y;
            int scaledRectY = matchingScreen.OriginalScreenBounds.Y + (int)(newRectY / matchingScreen.WHScale);

            Point scaledPoint = new Point(scaledRectX, scaledRectY);

            // Guards against a result that falls outside the screen it was matched to.
            if (!matchingScreen.OriginalScreenBounds.Contains(scaledPoint))
            {
                throw new Exception("The rescaled point does not fit in the screen");
            }

            // The casts truncate, so a scaled width of 101 at 1.5 becomes 67.
            int scaledRectWidth = (int)(rectangle.Width / matchingScreen.WHScale);
            int scaledRectHeight = (int)(rectangle.Height / matchingScreen.WHScale);

            return new Rectangle(scaledRectX, scaledRectY, scaledRectWidth, scaledRectHeight);
        }

        /// <summary>
        /// Gets current screen where the selection rectangle covers the biggest percent of its area.
        /// </summary>
        /// <param name="rectangle">The given rectangle of which the screen to be determined.</param>
        /// <param name="ignoreGDIStretching">Indicates if the rectangle is scaled (matched against the real bounds, not the GDI-stretched screenshot).</param>
        /// <param name="desktopBounds">The desktop bounds.</param>
        /// <returns>The current screen.</returns>
        public static ScaledScreen GetScreenByRectangle(Rectangle rectangle, bool ignoreGDIStretching, DesktopBounds desktopBounds)
        {
            // The screen with the largest overlap area wins. On a tie the first screen in the list
            // is kept, so the primary screen is preferred.
            ScaledScreen result = null;
            Rectangle intersection = new Rectangle();

            foreach (ScaledScreen screen in desktopBounds.ScaledScreens)
            {
                // Scaled rectangles are matched against the real bounds and unscaled ones against
                // screenshot rectangles. The names are the reverse of what one might expect, so
                // keep both sides of this choice in step.
                var currentRectangle = ignoreGDIStretching ? Rectangle.Intersect(screen.OriginalScreenBounds, rectangle) : Rectangle.Intersect(screen.ScreenshotRectangle, rectangle);
                if (currentRectangle.Width * currentRectangle.Height > intersection.Width * intersection.Height)
                {
                    result = screen;
                    intersection = currentRectangle;
                }
            }
            return result;
        }

        /// <summary>
        /// Recalculates the dimensions of the selected area (rectangle) with the primary monitor scale factor. This is used for the more
        /// convenient uploading of the selected area (rectangle) on the primary screen.
        /// </summary>
        /// <param name="rectangle">The selected area (rectangle) that will be rescaled.</param>
        /// <param name="matchingScreen">The screen with at least a piece of rectangle coordinates inside.</param>
        /// <param name="desktopBounds">The desktop bounds.</param>
        /// <returns>The rescaled selected area (rectangle)</returns>
        public static Rectangle ScaleRectangleByPrimaryScreen(Rectangle rectangle, ScaledScreen matchingScreen, DesktopBounds desktopBounds)
        {
            // Only the primary screen's scale is used here, and matchingScreen is ignored. For
            // example, at 1.25 an X of 250 becomes 200.
            int x = (int)Math.Round((rectangle.X / desktopBounds.PrimaryScreen.OriginalScale), MidpointRounding.AwayFromZero);
            int y = (int)Math.Round((rectangle.Y / desktopBounds.PrimaryScreen.OriginalScale), MidpointRounding.AwayFromZero);
            int width = (int)Math.Round((rectangle.Width / desktopBounds.PrimaryScreen.OriginalScale), MidpointRounding.AwayFromZero);
            int height = (int)Math.Round((rectangle.Height / desktopBounds.PrimaryScreen.OriginalScale), MidpointRounding.AwayFromZero);

            return new Rectangle(x, y, width, height);
        }

        public static Rectangle UnscaleRectangleByCurrentScreen(Rectangle rectangle, ScaledScreen matchingScreen)
        {
            // This is the inverse of ScaleRectangle without the desktop offsets: real offset times
            // WHScale, placed at the screen's virtual origin.
            int newRectX = (int)Math.Round((rectangle.X - matchingScreen.OriginalScreenBounds.X) * matchingScreen.WHScale, MidpointRounding.AwayFromZero);
            int x = matchingScreen.VirtualScreenRectangle.X + newRectX;
            int newRectY = (int)Math.Round((rectangle.Y - matchingScreen.OriginalScreenBounds.Y) * matchingScreen.WHScale, MidpointRounding.AwayFromZero);

            int y = matchingScreen.VirtualScreenRectangle.Y + newRectY;

            // Width and Height are already distances and we don't need to add the screen bounds.
            int width = (int)(rectangle.Width * matchingScreen.WHScale);
            int height = (int)(rectangle.Height * matchingScreen.WHScale);

            return new Rectangle(x, y, width, height);
        }

        public static Rectangle UnscaleRectangleByIEBrowserWindow(Rectangle rectangle, ScaledScreen matchingScreen, DesktopBounds desktopBounds, Rectangle browserContentRectangle)
        {
            // First the browser content origin is moved into the matching screen's scaled space
            // using that screen's own scale. Then the rest of the offset is scaled by the primary
            // screen's scale.
            int newIEWinRectX = (int)Math.Round((browserContentRectangle.X - matchingScreen.OriginalScreenBounds.X) * matchingScreen.OriginalScale, MidpointRounding.AwayFromZero);
            int newRectX = (int)Math.Round((rectangle.X - newIEWinRectX - matchingScreen.VirtualScreenRectangle.X) * desktopBounds.PrimaryScreen.OriginalScale, MidpointRounding.AwayFromZero);
            int x = matchingScreen.VirtualScreenRectangle.X + newIEWinRectX + newRectX;

            int newIEWinRectY = (int)Math.Round((browserContentRectangle.Y - matchingScreen.OriginalScreenBounds.Y) * matchingScreen.OriginalScale, MidpointRounding.AwayFromZero);
            int newRectY = (int)Math.Round((rectangle.Y - newIEWinRectY - matchingScreen.VirtualScreenRectangle.Y) * desktopBounds.PrimaryScreen.OriginalScale, MidpointRounding.AwayFromZero);
            int y = matchingScreen.VirtualScreenRectangle.Y + newIEWinRectY + newRectY;

            // Width and Height are already distances and we don't need to add the screen bounds.
            int width = (int)(rectangle.Width * desktopBounds.PrimaryScreen.OriginalScale);
            int height = (int)(rectangle.Height * desktopBounds.PrimaryScreen.OriginalScale);

            return new Rectangle(x, y, width, height);
        }

        /// <summary>
        /// Resizes an image from its current scale factor to a new one.
        /// </summary>
        /// <param name="image">The image that has to be rescaled.</param>
        /// <param name="currentScale">The current scale factor.</param>
        /// <param name="newScale">The new scale factor.</param>
        /// <returns>The resized image, or null if no image is given.</returns>
        public static Bitmap ResizeImage(Image image, float currentScale, float newScale)
        {
            if (image == null)
            {
                return null;
            }
            // Even when no resize is needed a copy is returned, so the caller always owns and can
            // dispose the result.
            if (currentScale == newScale)
            {
                return new Bitmap(image);
            }

            Size scaledSize = ScaleSize(image.Size, currentScale, newScale);
            return ResizeImage(image, scaledSize);
        }

        public static Bitmap ResizeImage(Image image, Size newSize)
        {
            if (image == null)
            {
                return null;
            }
            if (image.Size == newSize)
            {
                return new Bitmap(image);
            }

            var destinationImage = new Bitmap(newSize.Width, newSize.Height);
            using (Graphics graphics = Graphics.FromImage(destinationImage))
            {
                // TileFlipXY stops the bilinear filter from blending transparent pixels in at the
                // image edges.
                graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                var wrapMode = new ImageAttributes();
                wrapMode.SetWrapMode(WrapMode.TileFlipXY);
                var destinationRectangle = new Rectangle(0, 0, newSize.Width, newSize.Height);
                graphics.DrawImage(image, destinationRectangle, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
            }

            return destinationImage;
        }

        public static Size ScaleSize(Size originalSize, float originalScale, float newScale)
        {
            if (originalScale == newScale) { return originalSize; }

            // The ratio of the scales sets the size. Going from 1.5 to 1.0 turns 300x150 into
            // 200x100, with halves rounded away from zero.
            float scaleDiff = newScale / originalScale;

            int width = (int)Math.Round((originalSize.Width * scaleDiff), MidpointRounding.AwayFromZero);

            int height = (int)Math.Round((originalSize.Height * scaleDiff), MidpointRounding.AwayFromZero);

            return new Size(width, height);
        }

        /// <summary>
        /// Builds the desktop bounds according to the current monitors' settings.
        /// </summary>
        /// <returns>The current desktop bounds.</returns>
        public static DesktopBounds GetDesktopBounds()
        {
            // The primary screen must come first in ScaledScreens. Secondary screens are derived
            // from its scales, and ties in GetScreenByRectangle favour it.
            ProcessDPIAwareness awareness = GetProcessDpiAwareness();
            DesktopBounds desktopBounds = new DesktopBounds();
            ScaledScreen primaryScreen = ScalePrimaryScreen(Screen.PrimaryScreen, awareness);
            // With a single screen the offsets never apply, so its screenshot rectangle is the
            // virtual one.
            primaryScreen.ScreenshotRectangle = primaryScreen.VirtualScreenRectangle;
            desktopBounds.ScaledScreens.Add(primaryScreen);
            desktopBounds.VirtualDesktopRectangle = primaryScreen.VirtualScreenRectangle;

            if (Screen.AllScreens.Count() == 1)
            {
                // There is no need of further calculations in case there is only one screen.
                return desktopBounds;
            }

            foreach (Screen screen in Screen.AllScreens)
            {
                if (!screen.Primary)
                {
                    ScaledScreen scaledScreenResult = ScaleSecondaryScreen(screen, primaryScreen, awareness);
                    desktopBounds.ScaledScreens.Add(scaledScreenResult);
                    desktopBounds.VirtualDesktopRectangle = Rectangle.Union(desktopBounds.VirtualDesktopRectangle, scaledScreenResult.VirtualScreenRectangle);
                }
            }

            // Runs after the union is complete because XOffset and YOffset come from the final
            // virtual desktop rectangle.
            BuildScreenshotRectangles(desktopBounds);
            return desktopBounds;
        }

        private static ScaledScreen ScalePrimaryScreen(Screen screen, ProcessDPIAwareness processDPIAwareness)
        {
            ScaledScreen result = new ScaledScreen(screen);
            float screenScale = GetMonitorScale(screen.Bounds.X, screen.Bounds.Y);

            switch (processDPIAwareness)
            {
                case ProcessDPIAwareness.SystemDPIAware:
                case ProcessDPIAwareness.PerMonitorDPIAware:
                    result.OriginalScale = screenScale;
                    result.XYScale = DefaultScale;
                    result.WHScale = DefaultScale;
                    result.VirtualScreenRectangle = screen.Bounds;
                    break;
                // An unaware process sees the primary screen shrunk, so its size is multiplied up
                // while its origin stays the same.
                case ProcessDPIAwareness.Unaware:
                default:
                    int X = screen.Bounds.X;
                    int Y = screen.Bounds.Y;
                    int width = (int)(screen.Bounds.Width * screenScale);
                    int height = (int)(screen.Bounds.Height * screenScale);
                    Rectangle virtualScreenRectangle = new Rectangle(X, Y, width, height);
                    result.OriginalScale = screenScale;
                    result.XYScale = screenScale;
                    result.WHScale = screenScale;
                    result.VirtualScreenRectangle = virtualScreenRectangle;
                    break;
            }
            return result;
        }

        private static ScaledScreen ScaleSecondaryScreen(Screen screen, ScaledScreen primaryScreen, ProcessDPIAwareness processDPIAwareness)
        {
            ScaledScreen result = new ScaledScreen(screen);
            result.OriginalScale = GetMonitorScale(screen.Bounds.X, screen.Bounds.Y);

            switch (processDPIAwareness)
            {
                case ProcessDPIAwareness.SystemDPIAware:
                    // When this monitor is scaled less than the primary one, its position is
                    // scaled by the ratio too, not just its size. For example, 1.0 against a
                    // primary at 1.5 gives a ratio of about 0.67.
                    float xyScale = primaryScreen.XYScale;
                    float hwScale = result.OriginalScale / primaryScreen.OriginalScale;
                    if (result.OriginalScale < primaryScreen.OriginalScale)
                    {
                        xyScale = hwScale;
                    }
                    result.XYScale = xyScale;
                    result.WHScale = hwScale;
                    result.VirtualScreenRectangle = BuildVirtualScreenRectangle(screen, xyScale, hwScale);
                    break;
                case ProcessDPIAwareness.PerMonitorDPIAware:
                    // In this case we disregard the selected monitors and simply return back the original sizes for each screen.
                    result.XYScale = DefaultScale;
                    result.WHScale = DefaultScale;
                    result.VirtualScreenRectangle = screen.Bounds;
                    break;
                case ProcessDPIAwareness.Unaware:
                default:
                    // When DPI Unaware is set and in the rare case when JWindow Test Dialog appears with its custom size we have to do a resize
                    // on the primary screen as if its scale is too high or too low the resized dialog will be either too small or outside the screen.
                    float appropriateScale = result.OriginalScale < primaryScreen.OriginalScale ? result.OriginalScale : primaryScreen.OriginalScale;
                    result.XYScale = appropriateScale;
                    result.WHScale = result.OriginalScale;
                    result.VirtualScreenRectangle = BuildVirtualScreenRectangle(screen, appropriateScale, result.OriginalScale);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Position and size are scaled separately because origin and extent can use different
        /// factors.
        /// </summary>
        private static Rectangle BuildVirtualScreenRectangle(Screen screen, float XYScale, float HWScale)
        {
            int X = (int)(screen.Bounds.X * XYScale);
            int Y = (int)(screen.Bounds.Y * XYScale);
            int width = (int)(screen.Bounds.Width * HWScale);
            int height = (int)(screen.Bounds.Height * HWScale);
            return new Rectangle(X, Y, width, height);
        }

        /// <summary>
        /// Shifts every screen by the desktop offsets into the coordinate space of the whole
        /// screenshot bitmap.
        /// </summary>
        private static void BuildScreenshotRectangles(DesktopBounds desktopBounds)
        {
            foreach (ScaledScreen screen in desktopBounds.ScaledScreens)
            {
                screen.ScreenshotRectangle = new Rectangle()
                {
                    X = screen.VirtualScreenRectangle.X + desktopBounds.XOffset,
                    Y = screen.VirtualScreenRectangle.Y + desktopBounds.YOffset,
                    Width = screen.VirtualScreenRectangle.Width,
                    Height = screen.VirtualScreenRectangle.Height
                };
            }
        }

        private static ProcessDPIAwareness GetProcessDpiAwareness()
        {
            if (Environment.OSVersion.Version < DpiAwarenessMinSupportedVersion)
            {
                if (USER32.IsProcessDPIAware())
                {
                    return ProcessDPIAwareness.SystemDPIAware;
                }
                return ProcessDPIAwareness.Unaware;
            }

            // On 6.3 and later the awareness is read through SHCORE using a handle to the current
            // process.
            var currentProcessId = Process.GetCurrentProcess().Id;

            ProcessDPIAwareness awareness;
            IntPtr processHandl = KERNEL32.OpenProcess(ProcessAccessRights.PROCESS_VM_READ | ProcessAccessRights.PROCESS_QUERY_INFORMATION, false, (uint)currentProcessId);

            int result = SHCORE.GetProcessDpiAwareness(processHandl, out awareness);

            // On failure only an error is logged and the out value is still returned.
            if (result != 0)
            {
                TraceInfo.Error.WriteLine("Failed to determine process DPIAwareness. Return code was: {0}", result);
            }
            return awareness;
        }

        /// <summary>
        /// Transform the given rectangle from screen to window coordinates.
        /// </summary>
        /// <param name="screenRect">The rectangle to be transformed relative to the starting screen.</param>
        /// <param name="winRect">The rectangle to be transformed relative to its window.</param>
        /// <returns>the given rectangle transformed to window coordinates.</returns>
        public static Rectangle TransformScreenToWindowRect(Rectangle screenRect, Rectangle winRect)
        {
            if (!screenRect.IntersectsWith(winRect))
            {
                return Rectangle.Empty;
            }

            var result = screenRect;
            var windowLocationOn = winRect.Location;

            result.Offset(-windowLocationOn.X, -windowLocationOn.Y);

            return result;
        }

        /// <summary>
        /// Checks whether all the monitors from the desktop have a scale of about 100.
        /// </summary>
        /// <returns>true if no desktop monitor is scaled more than 110, otherwise false.</returns>
        public static bool CheckAllMonitorsFor100Scale()
        {
            try
            {
                // The limit is 1.1, so 100% and 110% count as unscaled. Any failure is reported as
                // scaled.
                return !GetDesktopBounds().ScaledScreens.Any(ss => ss.OriginalScale > 1.1);
            }
            catch (Exception ex)
            {
                TraceInfo.Framework.ReportException(ex, null);
                return false;
            }
        }
    }
}
