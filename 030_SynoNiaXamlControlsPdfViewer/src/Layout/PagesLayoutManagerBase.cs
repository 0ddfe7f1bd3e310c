using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;
using Telerik.Windows.Documents.Fixed.Model;
using Telerik.Windows.Documents.Fixed.Utilities.Rendering;
using winmedia = Microsoft.UI.Xaml.Media;

namespace SynoNia.Xaml.Controls.PdfViewer.Layout
{
    /// <summary>
    /// Represents base class for objects pages layout calculations.
    /// </summary>
    public abstract class PagesLayoutManagerBase
    {
        /// <summary>
        /// Gap between stacked pages and around the column, in view units.
        /// </summary>
        internal const double PageMargin = 10;

        private static readonly Size pageMargins = new Size(PageMargin, PageMargin);

        private readonly IFixedDocumentPresenter presenter;
        private readonly Dictionary<RotationAngle, double> rotationAngleToDouble;

        /// <summary>
        /// Initializes a new instance of the <see cref="PagesLayoutManagerBase"/> class.
        /// </summary>
        /// <param name="presenter">The <see cref="IFixedDocumentPresenter"/> instance responsible for the layout manager.</param>
        public PagesLayoutManagerBase(IFixedDocumentPresenter presenter)
        {
            if (presenter == null)
            {
                throw new ArgumentNullException("presenter");
            }

            this.presenter = presenter;
            // Maps the rotation enum to degrees for RotateTransform.
            this.rotationAngleToDouble = new Dictionary<RotationAngle, double>
            {
                { RotationAngle.Degrees0, 0 },
                { RotationAngle.Degrees90, 90 },
                { RotationAngle.Degrees180, 180 },
                { RotationAngle.Degrees270, 270 }
            };
        }
        /// <summary>
        /// Gets the size of the page content.
        /// </summary>
        public Size ContentSize { get; protected set; }

        /// <summary>
        /// Gets the size of the page margins.
        /// </summary>
        protected Size PageMargins
        {
            get { return pageMargins; }
        }

        /// <summary>
        /// Gets the active document.
        /// </summary>
        protected RadFixedDocument Document
        {
            get { return this.presenter.Owner.Document; }
        }

        /// <summary>
        /// Gets the presenter scale factor.
        /// </summary>
        protected double ScaleFactor
        {
            get { return this.presenter.Owner.ScaleFactor; }
        }

        /// <summary>
        /// Gets presenter that owns this instance of <see cref="PagesLayoutManagerBase"/>.
        /// </summary>
        protected IFixedDocumentPresenter Presenter
        {
            get { return this.presenter; }
        }

        /// <summary>
        /// Calculates the page layout.
        /// </summary>
        /// <param name="viewportSize">The viewport size to use when calculating the page layout.</param>
        public abstract void UpdateLayout(Size viewportSize);

        /// <summary>
        /// Gets the vertical offset from page indication.
        /// </summary>
        /// <param name="pageNo">The index of the page whose offset should be retrieved.</param>
        public double GetPageVerticalOffset(int pageNo)
        {
            // pageNo is 1-based. Out-of-range values are clamped to the first or last page, and an
            // empty layout gives 0.
            var allPagesLayoutInfos = this.GetPagesLayoutInfos();
            if (allPagesLayoutInfos == null || allPagesLayoutInfos.Count == 0)
            {
                return 0d;
            }

            var index = pageNo - 1;

            if (index < 0)
            {
                index = 0;
            }
            else if (index > allPagesLayoutInfos.Count - 1)
            {
                index = allPagesLayoutInfos.Count - 1;
            }

            // Subtracting the margin keeps the gap above the page visible. For example, page 2 at
            // top 220 gives 210.
            return allPagesLayoutInfos[index].PositionInView.Top - pageMargins.Height;
        }

        /// <summary>
        /// Gets Point in the PdfViewer coordinates space from a location on a document page.
        /// </summary>
        /// <param name="page">The page where the location is.</param>
        /// <param name="location">A point in the coordinate system of the <see cref="RadFixedPage"/>.</param>
        /// <param name="point">If the operation is successful this param will be set to a point in the PdfViewer coordinates space corresponding to the specified location.</param>
        public bool GetViewPointFromLocation(RadFixedPage page, Point location, out Point point)
        {
            // Inverse of GetLocationFromViewPoint. It applies scale and rotation first, then adds
            // the page's position in view. Returns false when the page has no layout info.
            point = new Point();

            FixedPageLayoutInfo pageLayoutInfo = this.GetPageLayoutInfoFromPage(page);
            if (pageLayoutInfo == null)
            {
                return false;
            }

            var top = pageLayoutInfo.PositionInView.Top;
            var left = pageLayoutInfo.PositionInView.Left;
            var pointInPage = location;

            if (pageLayoutInfo.Transformations != null)
            {
                pointInPage = pageLayoutInfo.Transformations.TransformPoint(location);
            }

            point = new Point(left + pointInPage.X, top + pointInPage.Y);

            return true;
        }

        /// <summary>
        /// Releases the element virtualization memory.
        /// </summary>
        public abstract void Release();

        /// <summary>
        /// Rotates a size for an angle.
        /// </summary>
        /// <param name="pageSize">The size that should be rotated.</param>
        /// <param name="rotationAngle">The angle for which to rotate the size.</param>
        protected Size RotateSize(Size pageSize, RotationAngle rotationAngle)
        {
            // A quarter turn swaps width and height. 0 and 180 degrees keep the size.
            var rotatedPage = pageSize;

            if (rotationAngle == RotationAngle.Degrees90 ||
                rotationAngle == RotationAngle.Degrees270)
            {
                rotatedPage = new Size(pageSize.Height, pageSize.Width);
            }

            return rotatedPage;
        }

        /// <summary>
        /// Creates transformations for a page.
        /// </summary>
        /// <param name="pageSize">The size of the page for which to create the transformation.</param>
        /// <param name="rotationAngle">The angle of rotation (if any).</param>
        protected winmedia.TransformGroup CreateTransformations(Size pageSize, RotationAngle rotationAngle)
        {
            // Child order matters. The group scales, then rotates around the origin, then
            // translates back into positive coordinates. For example, a scaled page 100 wide and
            // 200 high turned 90 degrees spans x from -200 to 0, and translating by its height
            // (200) moves it to 0..200.
            var transformations = new winmedia.TransformGroup();
           

            transformations.Children.Add(new winmedia.ScaleTransform { ScaleX = this.ScaleFactor, ScaleY = this.ScaleFactor });

            if (rotationAngle != RotationAngle.Degrees0)
            {
                var rotationAngleNumeric = this.GetRotationAngleNumeric(rotationAngle);
                transformations.Children.Add(new winmedia.RotateTransform { Angle = rotationAngleNumeric });

                switch (rotationAngle)
                {
                    case RotationAngle.Degrees90:
                        transformations.Children.Add(new winmedia.TranslateTransform { X = pageSize.Height });
                        break;
                    case RotationAngle.Degrees180:
                        transformations.Children.Add(new winmedia.TranslateTransform { X = pageSize.Width, Y = pageSize.Height });
                        break;
                    case RotationAngle.Degrees270:
                        transformations.Children.Add(new winmedia.TranslateTransform { Y = pageSize.Width });
                        break;
                }
            }

            return transformations;
        }

        /// <summary>
        /// Gets the numeric value of a rotation angle.
        /// </summary>
        /// <param name="angle">The angle.</param>
        protected double GetRotationAngleNumeric(RotationAngle angle)
        {
            double angleValue;
            // An angle missing from the map falls back to 0 degrees.
            if (this.rotationAngleToDouble.TryGetValue(angle, out angleValue))
            {
                return angleValue;
            }

            return 0;
        }

        /// <summary>
        /// Gets the page layout information for a page instance.
        /// </summary>
        /// <param name="page">The page for which to return the layout information.</param>
        protected FixedPageLayoutInfo GetPageLayoutInfoFromPage(RadFixedPage page)
        {
            if (page == null)
            {
                throw new ArgumentNullException("page");
            }

            // Matching is by reference. Returns null for a page that is not laid out.
            // SingleOrDefault throws if the same page instance appears twice.
            return this.GetPagesLayoutInfos().SingleOrDefault(p => p.FixedPage == page);
        }

        /// <summary>
        /// Gets a scaled page dimensions.
        /// </summary>
        protected Size GetScaledPageSize(RadFixedPage page)
        {
            if (page == null)
            {
                throw new ArgumentNullException("page");
            }

            var width = PageLayoutHelper.GetActualWidth(page);
            var height = PageLayoutHelper.GetActualHeight(page);

            // For example, a page of 612 x 792 at scale 1.5 gives 918 x 1188.
            return new Size(width * this.ScaleFactor, height * this.ScaleFactor);
        }

        /// <summary>
        /// Gets the nearest <see cref="FixedPageLayoutInfo"/> for a particular point.
        /// </summary>
        protected FixedPageLayoutInfo GetNearestPageLayoutInfo(Point point)
        {
            // Binary search on Y. It relies on the infos being ordered top to bottom, as
            // UpdateLayout builds them.
            return FindElement<FixedPageLayoutInfo, double>(this.GetPagesLayoutInfos(), point.Y, FixedPageLayoutInfo.CompareFixedPageLayoutInfo);
        }

        /// <summary>
        /// Returns all page layout informations from this instance.
        /// </summary>
        protected abstract List<FixedPageLayoutInfo> GetPagesLayoutInfos();

        private static T1 FindElement<T1, T2>(IList<T1> collection, T2 index, CompareDelegate<T1, T2> comparer) where T1 : class
        {
            // An empty layout gives null, because no neighbour exists to fall back to.
            if (collection.Count == 0)
            {
                return null;
            }

            return FindElement(collection, 0, collection.Count - 1, index, comparer);
        }

        private static T1 FindElement<T1, T2>(IList<T1> collection, int lo, int hi, T2 element, CompareDelegate<T1, T2> comparer) where T1 : class
        {
            // When no page matches, the page at hi is returned, clamped to a valid index. A point
            // above all pages maps to the first page, a point below all pages to the last, and a
            // point in a gap to the page above the gap.
            if (hi < lo)
            {
                int valueInRange = Math.Max(0, Math.Min(hi, collection.Count));
                return collection[valueInRange];
            }

            // Written this way so that lo + hi cannot overflow int.
            int mid = lo + ((hi - lo) / 2);
            T1 midVal = collection[mid];

            int comparisonResult = comparer(midVal, element);

            if (comparisonResult == 0)
            {
                return midVal;
            }
            else if (0 < comparisonResult)
            {
                // A positive result means the point lies below mid, so the search continues in
                // later pages.
                return FindElement(collection, mid + 1, hi, element, comparer);
            }
            else
            {
                return FindElement(collection, lo, mid - 1, element, comparer);
            }
        }

        private delegate int CompareDelegate<T1, T2>(T1 left, T2 right);
    }
}
