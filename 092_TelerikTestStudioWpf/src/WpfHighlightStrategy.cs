/*
 * Adapts the shared XAML highlight strategy to WPF: elements are identified by their hash code,
 * and their rectangles are shifted from the client area to window-relative coordinates.
 * OffsetForClient is static so RecordingWindow.HitTest can apply the same shift to its rectangles.
 */
using System.Windows;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.UI.RecordingSurface;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Xaml;
using System.Drawing;

namespace Telerik.TestStudio.Wpf
{
    internal class WpfHighlightStrategy : XamlHighlightStrategy
    {
        public WpfHighlightStrategy(IRecordingManager mgr)
            : base(mgr, TechnologyType.Wpf)
        {
        }

        public override int GetElementHashCode(ITargetElement element, object context)
        {
            // The cast expects a FrameworkElement; its hash is the same value
            // RecordingWindow.HitTest returns for a hit.
            return ((ArtOfTest.WebAii.Silverlight.FrameworkElement)element).GetHashCode();
        }

        public override Rectangle GetClientRectangle(ITargetElement element)
        {
            ArtOfTest.WebAii.Silverlight.FrameworkElement xe = (ArtOfTest.WebAii.Silverlight.FrameworkElement)element;
            Rectangle rect = Rectangle.Round(xe.GetRectangle());
            return OffsetForClient(rect, xe.Application.Window);
        }

        /// <summary>
        /// The shift is the client origin's screen point minus win.Rectangle's X and Y. A window at
        /// (100,50) with client origin at (108,81) gives (8,31), so a rectangle at (10,20) moves to
        /// (18,51); its size is kept.
        /// </summary>
        public static Rectangle OffsetForClient(Rectangle rect, ArtOfTest.Common.Win32.Window win)
        {
            System.Drawing.Point mapped = System.Drawing.Point.Empty;
            ArtOfTest.Common.Win32.NativeMethods.User32.ClientToScreen(win.Handle, ref mapped);
            int xFudge = mapped.X - win.Rectangle.X;
            int yFudge = mapped.Y - win.Rectangle.Y;
            rect.X += xFudge;
            rect.Y += yFudge;
            return rect;
        }
    }
}
