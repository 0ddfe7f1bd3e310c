using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using ArtOfTest.Common.Win32;
using ArtOfTest.Common.Win32.NativeMethods;
using Color = System.Drawing.Color;
using PixelFormat = System.Drawing.Imaging.PixelFormat;

namespace ArtOfTest.Common
{
    /// <summary>
    /// Misc methods and utilitites used throughout the attlib.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// A single shared instance. Hash objects keep state between calls, so every use is locked.
        /// </summary>
        static HashAlgorithm s_HashAlg = HashAlgorithm.Create("SHA1");

        /// <summary>
        /// Generates a hash of the specified string
        /// </summary>
        /// <param name="str">The string to hash.</param>
        public static string GenerateHash(string str)
        {
            string messageDigest;

            lock (s_HashAlg)
            {
                byte[] messageBytes = s_HashAlg.ComputeHash(Encoding.UTF8.GetBytes(str));
                // SHA1 gives 20 bytes, which Base64 encodes as 28 characters.
                messageDigest = Convert.ToBase64String(messageBytes);
            }

            return (messageDigest);
        }

        /// <summary>
        /// Returns the file path of an assembly in the global assembly cache, given its full
        /// display name, or an empty string when the cache does not hold it.
        /// </summary>
        public static string QueryAssemblyInfo(string assemblyName)
        {
            Fusion.ASSEMBLY_INFO assemblyInfo = new Fusion.ASSEMBLY_INFO();
            assemblyInfo.cbAssemblyInfo = (uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(Fusion.ASSEMBLY_INFO));
            assemblyInfo.cchBuf = 1024;
            assemblyInfo.pszCurrentAssemblyPathBuf = new string('\0', (int)assemblyInfo.cchBuf);

            Fusion.IAssemblyCache assemblyCache;
            int hr = Fusion.CreateAssemblyCache(out assemblyCache, 0);
            if (hr == 0)
            {
                hr = assemblyCache.QueryAssemblyInfo(0, assemblyName, ref assemblyInfo);
            }

            return (hr == 0) ? assemblyInfo.pszCurrentAssemblyPathBuf.TrimEnd('\0') : string.Empty;
        }

        /// <summary>
        /// The time that the span firstStart..firstEnd shares with the span secondStart..secondEnd.
        /// Spans that do not meet give the (negative) gap between them, or zero with zeroIfDisjoint.
        /// </summary>
        public static TimeSpan GetDateTimeIntersection(DateTime firstStart, DateTime firstEnd, DateTime secondStart, DateTime secondEnd, bool zeroIfDisjoint)
        {
            DateTime start = firstStart > secondStart ? firstStart : secondStart;
            DateTime end = firstEnd < secondEnd ? firstEnd : secondEnd;
            TimeSpan intersection = end - start;
            return (zeroIfDisjoint && intersection < TimeSpan.Zero) ? TimeSpan.Zero : intersection;
        }

        /// <summary>
        /// Returns a boolean value specifying whether
        /// the Operating System is Windows 7 or Later
        /// </summary>
        public static bool IsWin7OrLater()
        {
            // Version 6.1 and above counts as Windows 7 or later, so 6.0 is excluded and 6.2 or
            // 7.x is included.
            return (User32.MajorVersion == 6 && User32.MinorVersion >= 1) || User32.MajorVersion >= 7;
        }

        /// <summary>
        /// Returns a boolean value specifying whether
        /// the Operating System is Vista or Later
        /// </summary>
        public static bool IsVistaOrLater()
        {
            return User32.MajorVersion >= 6;
        }

        /// <summary>
        /// Takes ownership of original and disposes it. cutArea is given in the same screen
        /// coordinates as originalRects.
        /// </summary>
        internal static Bitmap CropBitmap(Bitmap original, Rectangle originalRects, Rectangle cutArea)
        {
            //correct area and viewArea
            if (!originalRects.Contains(cutArea))
            {
                // The crop is clipped to the source bounds. An area with no overlap becomes empty.
                cutArea = Rectangle.Intersect(originalRects, cutArea);
            }

            Bitmap bit = original;
            Bitmap cropedBit = null;

            // this check avoids creating a Bitmap instance with zero width and/or height
            if (cutArea.Width >= 1 && cutArea.Height >= 1)
            {
                cropedBit = new Bitmap(cutArea.Width, cutArea.Height);
            }
            else
            {
                // Falls back to a 1x1 bitmap because Bitmap rejects a zero width or height.
                cropedBit = new Bitmap(1, 1);
            }

            Graphics gr = Graphics.FromImage(cropedBit);

            // Since cutArea is relative to Screen we need to make it relative to the originalRects
            // so the image (which is already cropped to window bounds) is cropped correctly
            cutArea.X -= originalRects.X;
            cutArea.Y -= originalRects.Y;

            gr.DrawImage(bit,
                         new Rectangle(0, 0, cutArea.Width, cutArea.Height),
                         cutArea,
                         GraphicsUnit.Pixel);
            bit.Dispose();
            gr.Dispose();

            return cropedBit;
        }

        internal static System.Windows.Media.Color ConvertToMediaColor(System.Drawing.Color color)
        {
            return System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// Crops the area (in the bitmap's own coordinates) out of the bitmap; takes ownership of
        /// original and disposes it.
        /// </summary>
        internal static Bitmap CropBitmap(Bitmap original, Rectangle cutArea)
        {
            return CropBitmap(original, new Rectangle(Point.Empty, original.Size), cutArea);
        }

        /// <summary>
        /// The bounds of all the monitors together (the virtual screen), in screen pixels: the area a surface covers
        /// when it spans every screen.
        /// </summary>
        internal static Rectangle GetMultiMonitorBounds()
        {
            Rectangle bounds = Rectangle.Empty;
            foreach (System.Windows.Forms.Screen screen in System.Windows.Forms.Screen.AllScreens)
            {
                bounds = bounds.IsEmpty ? screen.Bounds : Rectangle.Union(bounds, screen.Bounds);
            }
            return bounds;
        }

        /// <summary>
        /// The image encoded in the given format.
        /// </summary>
        internal static Byte[] ImageToByteArray(System.Drawing.Image image, ImageFormat format)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, format);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// True on Windows 8.1 (6.3) and later, where the system scales per monitor.
        /// </summary>
        internal static bool IsWin81OrLater()
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT
                && Environment.OSVersion.Version >= new Version(6, 3);
        }

        /// <summary>
        /// Brings a rectangle given in physical screen pixels to logical pixels of the monitor
        /// that shows the window.
        /// </summary>
        internal static void AdjustRectViaMonitorScaleFactor(ref RectangleF rect, IntPtr hwnd)
        {
            float scale = GetWindowMonitorScale(hwnd);
            rect = new RectangleF(rect.X / scale, rect.Y / scale, rect.Width / scale, rect.Height / scale);
        }

        /// <summary>
        /// Brings a rectangle given in logical pixels to physical screen pixels of the monitor
        /// that shows the window.
        /// </summary>
        internal static void ScaleRectViaMonitorScalefactor(ref RectangleF rect, IntPtr hwnd)
        {
            float scale = GetWindowMonitorScale(hwnd);
            rect = new RectangleF(rect.X * scale, rect.Y * scale, rect.Width * scale, rect.Height * scale);
        }

        internal static void ScaleRectViaMonitorScalefactor(ref Rectangle rect, IntPtr hwnd)
        {
            RectangleF scaled = rect;
            ScaleRectViaMonitorScalefactor(ref scaled, hwnd);
            rect = Rectangle.Round(scaled);
        }

        /// <summary>
        /// A DPI-aware window reports physical pixels; for such a window the rectangle is brought
        /// to logical pixels by the primary monitor's scale (the system DPI that input uses).
        /// </summary>
        internal static void AdjustRectViaPrimaryMonitorScaleFactorForDpiAwareWindows(ref Rectangle rect, IntPtr hwnd)
        {
            if (hwnd == IntPtr.Zero || !Telerik.TestingFramework.Interop.Win32.USER32.IsProcessDPIAware())
            {
                return;
            }
            float scale = ArtOfTest.WebAii.Core.DesktopScaling.MonitorUtils.GetPrimaryMonitorScale();
            rect = Rectangle.Round(new RectangleF(rect.X / scale, rect.Y / scale, rect.Width / scale, rect.Height / scale));
        }

        /// <summary>
        /// The scale factor (1.0 for 100%) of a monitor.
        /// </summary>
        internal static float GetMonitorScaleFactor(Telerik.TestingFramework.Interop.Win32.HMONITOR monitor)
        {
            return ArtOfTest.WebAii.Core.DesktopScaling.MonitorUtils.GetScaleFactorForMonitor(monitor);
        }

        private static float GetWindowMonitorScale(IntPtr hwnd)
        {
            Rectangle windowRect = new Window(hwnd).Rectangle;
            return ArtOfTest.WebAii.Core.DesktopScaling.MonitorUtils.GetMonitorScale(
                windowRect.X + windowRect.Width / 2, windowRect.Y + windowRect.Height / 2);
        }

        /// <summary>
        /// The width of the browser's content area as the page reports it.
        /// </summary>
        internal static int JSGetContentWindowWidth(ArtOfTest.WebAii.Core.Browser browser)
        {
            return int.Parse(browser.Actions.InvokeScript("document.documentElement.clientWidth"), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The height of the browser's content area as the page reports it.
        /// </summary>
        internal static int JSGetContentWindowHeight(ArtOfTest.WebAii.Core.Browser browser)
        {
            return int.Parse(browser.Actions.InvokeScript("document.documentElement.clientHeight"), System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static Byte[] ImageToByteArray(System.Drawing.Image image)
        {
            MemoryStream ms = new MemoryStream();
            // RawFormat keeps the encoding the image was loaded with.
            image.Save(ms, image.RawFormat);

            // ToArray still works after Close on a MemoryStream.
            ms.Close();
            return ms.ToArray();
        }

        internal static System.Windows.Media.Imaging.BitmapSource BitmapToSource(System.Drawing.Bitmap bitmap)
        {
            // GetHbitmap creates a GDI handle that is released once the source has been created.
            IntPtr hBitmap = bitmap.GetHbitmap();
            try
            {
                return System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                Gdi32.DeleteObject(hBitmap);
            }
        }

        internal static BitmapImage GetBitmapImage(MemoryStream stream)
        {
            try
            {
                BitmapImage bitmap = new BitmapImage();
                bitmap.BeginInit();
                // Rewound because a stream that was just written to sits at its end.
                stream.Seek(0, SeekOrigin.Begin);

                bitmap.CacheOption = BitmapCacheOption.Default;
                // Decodes to a fixed 400x250, which ignores the source aspect ratio.
                bitmap.DecodePixelWidth = 400;
                bitmap.DecodePixelHeight = 250;

                bitmap.StreamSource = stream;
                bitmap.EndInit();

                return bitmap;
            }
            catch (ObjectDisposedException ex)
            {
                // Log exception message and continue
                TraceInfo.Error.ReportException(ex, "Exception loading image from resource file");
                return null;
            }
        }
        /// <summary>
        /// Swaps 1st and 2nd
        /// </summary>
        internal static void Swap<T>(ref T lhs, ref T rhs)
        {
            T temp;
            temp = lhs;
            lhs = rhs;
            rhs = temp;
        }
    }
}
