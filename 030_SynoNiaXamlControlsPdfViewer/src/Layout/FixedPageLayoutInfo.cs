using System;
using Windows.Foundation;
using winmedia = Microsoft.UI.Xaml.Media;
using Telerik.Windows.Documents.Fixed.Model;

namespace SynoNia.Xaml.Controls.PdfViewer.Layout
{
    /// <summary>
    /// Represents layout information about a fixed page virtualized with the PdfViewer.
    /// </summary>
    public class FixedPageLayoutInfo
    {
        /// <summary>
        /// Tolerance for comparing a vertical offset against page edges despite floating-point
        /// rounding.
        /// </summary>
        internal const double Delta = 0.00001;

        private readonly winmedia.GeneralTransform transformations;
        private readonly RadFixedPage fixedPage;
        private readonly Rect positionInView;

        /// <summary>
        /// Initializes a new instance of the <see cref="FixedPageLayoutInfo"/> class.
        /// </summary>
        /// <param name="page">The virtualized instance of <see cref="RadFixedPage"/>.</param>
        /// <param name="positionInView">The page location in view.</param>
        public FixedPageLayoutInfo(RadFixedPage page, Rect positionInView)
            : this(page, positionInView, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FixedPageLayoutInfo"/> class.
        /// </summary>
        /// <param name="page">The virtualized instance of <see cref="RadFixedPage"/>.</param>
        /// <param name="positionInView">The page location in view.</param>
        /// <param name="transformations">The current page transformations.</param>
        public FixedPageLayoutInfo(RadFixedPage page, Rect positionInView, winmedia.GeneralTransform transformations)
        {
            if (page == null)
            {
                throw new ArgumentNullException("page");
            }

            this.fixedPage = page;
            this.positionInView = positionInView;
            this.transformations = transformations;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FixedPageLayoutInfo"/> class as a copy of another instance.
        /// </summary>
        /// <param name="other">The object to copy.</param>
        public FixedPageLayoutInfo(FixedPageLayoutInfo other)
        {
            // The page and the transform are shared with the source instance by reference.
            this.positionInView = other.PositionInView;
            this.fixedPage = other.FixedPage;
            this.transformations = other.transformations;
        }

        /// <summary>
        /// Gets the virtualized instance of <see cref="RadFixedPage"/>.
        /// </summary>
        public RadFixedPage FixedPage
        {
            get { return this.fixedPage; }
        }

        /// <summary>
        /// Gets the page location in view.
        /// </summary>
        public Rect PositionInView
        {
            get { return this.positionInView; }
        }

        /// <summary>
        /// Gets the current page transformations.
        /// </summary>
        public winmedia.GeneralTransform Transformations
        {
            get { return this.transformations; }
        }

        /// <summary>
        /// Gets the page inverted transformations.
        /// </summary>
        public winmedia.GeneralTransform InverseTransformations
        {
            // Rebuilt from Transformations on every access. Null when the page was created without
            // transformations.
            get { return this.Transformations?.Inverse; }
        }

        /// <summary>
        /// Compares the page layout information to a vertical offset.
        /// </summary>
        /// <param name="info">The page layout information to compare with.</param>
        /// <param name="offsetY">The vertical offset to compare to.</param>
        public static int CompareFixedPageLayoutInfo(FixedPageLayoutInfo info, double offsetY)
        {
            // Comparer for the binary search in PagesLayoutManagerBase. A result of -1 sends the
            // search to earlier pages, 1 sends it to later pages, and 0 stops it on this page.
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            if (offsetY < info.PositionInView.Top)
            {
                return -1;
            }

            if ((info.PositionInView.Top - offsetY) <= Delta
                && (offsetY - info.PositionInView.Bottom) <= Delta)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// Gets the intersection between the pages position in view and a viewport.
        /// </summary>
        /// <param name="viewport">The viewport.</param>
        public Rect GetViewportIntersectionRect(Rect viewport)
        {
            // Intersect turns rect into Rect.Empty when the page and viewport do not overlap.
            var rect = this.PositionInView;
            rect.Intersect(viewport);

            if (rect == Rect.Empty)
            {
                return Rect.Empty;
            }

            // Moves the visible part into page-local view coordinates. For example, a page at
            // (100, 500) seen from (100, 600) gives (0, 100).
            rect.X -= this.PositionInView.Left;
            rect.Y -= this.PositionInView.Top;

            // The inverse transform maps page-local pixels back to unscaled, unrotated page
            // coordinates.
            if (this.InverseTransformations != null)
            {
                return FixedPageLayoutInfo.ApplyTransformation(rect, this.InverseTransformations);
            }

            return rect;
        }

        private static Rect ApplyTransformation(Rect rect, winmedia.GeneralTransform transformation)
        {
            // Only two opposite corners are transformed. The two-point Rect constructor orders
            // them, so a quarter-turn rotation that swaps corners still yields a valid rectangle.
            var point1 = transformation.TransformPoint(new Point(rect.Left, rect.Top));
            var point2 = transformation.TransformPoint(new Point(rect.Right, rect.Bottom));

            return new Rect(point1, point2);
        }
    }
}
