namespace SynoNia.Xaml.Controls.PdfViewer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.UI.Xaml;
    using Microsoft.UI.Xaml.Controls;
    using Microsoft.UI.Xaml.Controls.Primitives;
    using SynoNia.Xaml.Controls.Primitives;
    using SynoNia.Xaml.Controls.PdfViewer.Layers;
    using SynoNia.Xaml.Controls.PdfViewer.Layout;
    using SynoNia.Xaml.Controls.PdfViewer.PointerHandlers;
    using SynoNia.Xaml.Controls.PdfViewer.Utilities;
    using Telerik.Windows.Documents.Fixed.FormatProviders;
    using Telerik.Windows.Documents.Fixed.FormatProviders.Pdf;
    using Telerik.Windows.Documents.Fixed.Model;
    using Telerik.Windows.Documents.Fixed.Model.Navigation;
    using Telerik.Windows.Documents.Fixed.Model.Resources;
    using Telerik.Windows.Documents.Utilities;

    /// <summary>
    /// Base class for the views that present <see cref="RadFixedDocument"/> when it is non-linearized.
    /// </summary>
    public abstract class FixedDocumentPresenterBase : ContentControl, IFixedDocumentPresenter
    {
        /// <summary>
        /// Pages loaded above and below the visible range when no other value is set, so with three
        /// pages on screen up to 3 + 5 + 5 = 13 pages are cached.
        /// </summary>
        private const int DefaultVisiblePagesCacheOffset = 5;
        private readonly Action cursorDelayedExecution;
        private readonly PointerHandlersController pointerHandlersController;
        private readonly Dictionary<int, FixedPagePresenter> visiblePresenters;
        private readonly Stack<FixedPagePresenter> releasedPresenters;

        private VisiblePagesCacheManager cacheManager;
        private UIElementsHelper uiElementsHelper;
        private global::Windows.Foundation.Point mousePosition;

        /// <summary>
        /// Initializes a new instance of the <see cref="FixedDocumentPresenterBase" /> class.
        /// </summary>
        public FixedDocumentPresenterBase()
        {
            this.uiElementsHelper = new UIElementsHelper();
            this.LayoutRoot = UIElementsHelper.CreateLayoutRootCanvas();
            this.Content = this.LayoutRoot;

            // The cache manager exists only while a document is attached. It is built in
            // InitializeDocumentResources and dropped in ReleaseDocumentResources, so every use of
            // it checks for null.
            this.cacheManager = null;

            this.pointerHandlersController = new PointerHandlersController(this);

            this.cursorDelayedExecution = () =>
            {
                // Without an owner there is nothing to hit-test against, so the cursor is left
                // unchanged.
                if (this.Owner != null)
                {
                    this.ProtectedCursor = CursorHelper.CreateCursor(this.pointerHandlersController.GetCursor(this.mousePosition, SourceType.Mouse));
                }
            };

            this.visiblePresenters = new Dictionary<int, FixedPagePresenter>();
            this.releasedPresenters = new Stack<FixedPagePresenter>();

            // This is read only when a cache manager is built, so changing it later takes effect
            // on the next document change or Initialize.
            this.VisiblePagesCacheOffset = DefaultVisiblePagesCacheOffset;
        }

        /// <summary>
        /// Occurs when current page is changed.
        /// </summary>
        public event EventHandler<CurrentPageChangedEventArgs> CurrentPageChanged;

        /// <summary>
        /// Gets the owner of the view.
        /// </summary>
        public IFixedDocumentViewer Owner { get; private set; }

        /// <summary>
        /// Gets the current page of the document. If the document is not loaded, it is <c>null</c>.
        /// </summary>
        /// <seealso cref="RadFixedPage"/>
        public RadFixedPage CurrentPage { get; protected set; }

        /// <summary>
        /// Gets a value indicating the current page number of the document.
        /// </summary>
        protected abstract int CurrentPageNo { get; }

        /// <summary>
        /// Gets the pages layout manager that arranges the <see cref="RadFixedPage"/> elements.
        /// </summary>
        protected abstract PagesLayoutManagerBase PagesLayoutManager { get; }

        /// <summary>
        /// Gets the <see cref="SynoNia.Xaml.Controls.PdfViewer.PointerHandlers.PointerHandlersController"/> instance.
        /// </summary>
        public PointerHandlersController PointerHandlersController
        {
            get
            {
                return this.pointerHandlersController;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating what offset to add when loading pages to cache.
        /// </summary>
        /// <value>The value specifies how many pages will be loaded above and below the currently visible pages.</value>
        /// <remarks>
        /// For example, if this value is set to 5 a maximum of (VisiblePagesCount + 5 + 5) will be loaded and cached.
        /// <para>This value should be greater or equal to 0. If a negative value is set, it will be clamped to 0.</para>
        /// </remarks>
        public int VisiblePagesCacheOffset { get; set; }

        internal UIElementsHelper UIElementsHelper
        {
            get
            {
                return this.uiElementsHelper;
            }
        }

        /// <summary>
        /// Gets the dictionary of currently visible presenters.
        /// The key in the dictionary is the associated <see cref="RadFixedPage.PageNumber"/>.
        /// </summary>
        protected internal Dictionary<int, FixedPagePresenter> VisiblePresenters
        {
            get
            {
                return this.visiblePresenters;
            }
        }

        /// <summary>
        /// Gets the size of the viewport.
        /// </summary>
        /// <value>The size of the viewport.</value>
        protected global::Windows.Foundation.Size ViewportSize { get; set; }

        /// <summary>
        /// Gets the layout root canvas.
        /// </summary>
        protected Canvas LayoutRoot { get; private set; }

        /// <summary>
        /// Gets or sets the collection that contains the visible page layout information.
        /// </summary>
        protected IEnumerable<FixedPageLayoutInfo> VisiblePages
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a value indicating whether to show selection markers.
        /// </summary>
        protected bool ShouldShowSelectionMarkers { get; private set; }

        /// <summary>
        /// Scrolls to the previous page.
        /// </summary>
        public virtual void PageUp()
        {
            if (this.CurrentPage == null || this.CurrentPageNo <= 1)
            {
                return;
            }

            this.GoToPage(this.CurrentPageNo - 1);
        }

        /// <summary>
        /// Scrolls to the next page.
        /// </summary>
        public virtual void PageDown()
        {
            if (this.CurrentPage == null || this.Owner?.Document == null || this.CurrentPageNo >= this.Owner.Document.Pages.Count)
            {
                return;
            }

            this.GoToPage(this.CurrentPageNo + 1);
        }

        /// <summary>
        /// Scrolls to a specific page in the document.
        /// </summary>
        /// <param name="pageNo">The number of the page.</param>
        public virtual void GoToPage(int pageNo)
        {
            if (this.Owner?.Document == null)
            {
                return;
            }

            // Page numbers are 1-based. The valid range is 1 to Pages.Count inclusive, and
            // anything outside it throws instead of being clamped.
            if (pageNo < 1 || pageNo > this.Owner.Document.Pages.Count)
            {
                throw new ArgumentOutOfRangeException("pageNo");
            }

            double pageOffset = this.PagesLayoutManager.GetPageVerticalOffset(pageNo);
            this.Owner.ScrollToVerticalOffset(pageOffset);
        }

        /// <summary>
        /// Scrolls to the specified destination.
        /// </summary>
        /// <param name="destination">The destination that has to be scrolled to.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="destination" /> parameter is null.</exception>
        /// <seealso cref="Destination"/>
        public virtual void GoToDestination(Destination destination)
        {
            if (this.Owner == null)
            {
                return;
            }

            Guard.ThrowExceptionIfNull(destination, "destination");

            if (destination.Page == null)
            {
                return;
            }

            double scaleFactor;
            // The scale is applied and the layout rebuilt first, because the offsets below are
            // computed from page positions that depend on the new scale.
            if (destination.TryGetScaleFactor(this.ViewportSize.ToSize(), out scaleFactor))
            {
                this.Owner.ScaleFactor = scaleFactor;
                this.PagesLayoutManager.UpdateLayout(this.ViewportSize);

                this.UpdateScrollBars(this.ViewportSize);
            }

            double offset;
            destination.TryGetHorizontalOffsetOnPage(this.ViewportSize.ToSize(), out offset);
            global::Windows.Foundation.Point hOffsetViewPoint;
            this.PagesLayoutManager.GetViewPointFromLocation(destination.Page, new global::Windows.Foundation.Point(offset, 0), out hOffsetViewPoint);
            // Locations above or left of the content can map to negative view coordinates.
            // Negative offsets are clamped to 0 so the scroll never goes before the content start.
            this.Owner.ScrollToHorizontalOffset(Math.Max(hOffsetViewPoint.X, 0));

            destination.TryGetVerticalOffsetOnPage(this.ViewportSize.ToSize(), out offset);
            global::Windows.Foundation.Point vOffsetViewPoint;
            this.PagesLayoutManager.GetViewPointFromLocation(destination.Page, new global::Windows.Foundation.Point(0, offset), out vOffsetViewPoint);
            this.Owner.ScrollToVerticalOffset(Math.Max(vOffsetViewPoint.Y, 0));
        }

        /// <summary>
        /// Gets the view point of a specific location on a document page.
        /// </summary>
        /// <param name="page">The <see cref="RadFixedPage"/> that defines the location.</param>
        /// <param name="location">The location on the fixed page.</param>
        /// <param name="viewPoint">The view point that maps the <paramref name="page"/> and the <paramref name="location"/>.</param>
        /// <returns>True if the view point is successfully calculated, false otherwise.</returns>
        /// <exception cref="ArgumentNullException">The <paramref name="page" /> parameter is null.</exception>
        public virtual bool GetViewPointFromLocation(RadFixedPage page, global::Windows.Foundation.Point location, out global::Windows.Foundation.Point viewPoint)
        {
            // An out parameter must be assigned on every path, so callers get (0,0) whenever false
            // is returned.
            viewPoint = default(global::Windows.Foundation.Point);
            if (this.Owner == null)
            {
                return false;
            }

            Guard.ThrowExceptionIfNull(page, "page");

            global::Windows.Foundation.Point documentPoint;
            if (this.PagesLayoutManager.GetViewPointFromLocation(page, location, out documentPoint))
            {
                viewPoint = this.GetViewPointFromDocumentPoint(documentPoint);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the location on a document page from a view point.
        /// </summary>
        /// <param name="viewPoint">The view point.</param>
        /// <param name="page">The document page.</param>
        /// <param name="location">The location on the fixed page.</param>
        /// <returns>True if the location is successfully calculated, false otherwise.</returns>
        public abstract bool GetLocationFromViewPoint(global::Windows.Foundation.Point viewPoint, out RadFixedPage page, out global::Windows.Foundation.Point location);

        /// <summary>
        /// Initializes the necessary services for the presenter.
        /// </summary>
        /// <param name="owner">The owner core.</param>
        /// <param name="presenter">The presenter that is used before initializing the current one. It is replaced by that one.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="owner" /> parameter is null.</exception>
        public virtual void Initialize(IFixedDocumentViewer owner, IFixedDocumentPresenter presenter)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }

            // This runs before the owner is set. A presenter that replaces another takes over its
            // UIElementsHelper, so cached UI resources survive the switch.
            this.CopyPropertiesFrom(presenter);

            this.Owner = owner;

            this.PointerHandlersController.Initialize();

            this.AttachToOwnerEvents(this.Owner);
            this.AttachToDocumentEvents(this.Owner.Document);
            this.InitializeDocumentResources(this.Owner.Document);
        }

        /// <summary>
        /// Release references to any services that were added in the <see cref="Initialize" /> method.
        /// </summary>
        public virtual void Release()
        {
            // Detaching tolerates a null owner, so Release can be called on a presenter that was
            // never initialized.
            this.DetachFromOwnerEvents(this.Owner);
            if (this.Owner != null)
            {
                this.DetachFromDocumentEvents(this.Owner.Document);
            }

            this.ReleaseDocumentResources();

            this.PointerHandlersController.Release();

            this.Owner = null;
            this.ReleaseOverride();
        }

        /// <summary>
        /// Gets the page presenter from the view.
        /// </summary>
        /// <param name="pageInfo">The page layout info.</param>
        /// <returns>Page presenter from the view.</returns>
        /// <exception cref="ArgumentNullException">The <paramref name="pageInfo" /> parameter is null.</exception>
        protected virtual FixedPagePresenter GetPagePresenter(FixedPageLayoutInfo pageInfo)
        {
            if (pageInfo == null)
            {
                throw new ArgumentNullException("pageInfo");
            }

            FixedPagePresenter pagePresenter;

            // Presenters are keyed by page number, so a page that is already visible keeps its
            // presenter and is not initialized again.
            this.VisiblePresenters.TryGetValue(pageInfo.FixedPage.PageNumber, out pagePresenter);

            if (pagePresenter == null)
            {
                if (this.releasedPresenters.Count > 0)
                {
                    // Released presenters are reused most recently released first, which avoids
                    // creating a new control for each page scrolled into view.
                    pagePresenter = this.releasedPresenters.Pop();
                }
                else
                {
                    pagePresenter = new FixedPagePresenter(this);
                }

                // The presenter is registered under its page before it is initialized and added to
                // the canvas. Each page has at most one visible presenter.
                this.VisiblePresenters[pageInfo.FixedPage.PageNumber] = pagePresenter;
                pagePresenter.Initialize();

                this.LayoutRoot.Children.Add(pagePresenter);
                RadFixedPage page = pageInfo.FixedPage;
                RadFixedDocument document = this.Owner.Document;
                pagePresenter.InitializeUILayers(new UILayerInitializeContext(page, pagePresenter, this.UIElementsHelper, this, document.ChangesManager, true, false));
            }

            return pagePresenter;
        }

        /// <summary>
        /// Releases the page presenter from view.
        /// </summary>
        /// <param name="pageNo">The page number.</param>
        protected virtual void ReleasePagePresenter(int pageNo)
        {
            // pageNo must be a key in VisiblePresenters, because the dictionary indexer throws
            // KeyNotFoundException otherwise.
            FixedPagePresenter pagePresenter = this.VisiblePresenters[pageNo];

            // The presenter leaves the canvas and the dictionary before it is released and pooled.
            // A pooled presenter is never also visible.
            this.LayoutRoot.Children.Remove(pagePresenter);
            this.VisiblePresenters.Remove(pageNo);

            pagePresenter.Release();
            this.releasedPresenters.Push(pagePresenter);
        }

        /// <summary>
        /// Called when [current page changed].
        /// </summary>
        protected void OnCurrentPageChanged(RadFixedPage page)
        {
            this.CurrentPageChanged?.Invoke(this, new CurrentPageChangedEventArgs(page));
        }

        /// <summary>
        /// Updates the presenter layout.
        /// </summary>
        public void UpdatePresenterLayout()
        {
            this.InvalidateMeasure();
            this.InvalidateArrange();
        }

        internal static void UpdateScrollBar(double viewportSize, double max, ScrollBar scrollBar)
        {
            // A bar shows only when the content is larger than the viewport, so a max of zero or
            // less hides it.
            scrollBar.Visibility = max > 0 ? Microsoft.UI.Xaml.Visibility.Visible : Microsoft.UI.Xaml.Visibility.Collapsed;

            // The page step overlaps the previous view by 16 units but never drops below 16. A
            // 500-high viewport gives 484, and a 20-high viewport gives 16.
            scrollBar.LargeChange = Math.Max(16, viewportSize - 16);

            if (max > 0)
            {
                scrollBar.Maximum = max;
                // ViewportSize is updated only when scrolling is possible. A collapsed bar keeps
                // its last viewport value, and its Maximum is 0.
                scrollBar.ViewportSize = viewportSize;
            }
            else
            {
                scrollBar.Maximum = 0;
            }
        }

        internal void DoOnDocumentChanged(RadFixedDocument oldDocument, RadFixedDocument newDocument)
        {
            // Handlers come off the old document before resources are rebuilt, so its caret and
            // selection events no longer reach this presenter.
            this.DetachFromDocumentEvents(oldDocument);

            this.UIElementsHelper.ClearResourceCache();
            this.ReleaseDocumentResources();
            this.InitializeDocumentResources(newDocument);

            this.AttachToDocumentEvents(newDocument);

            // ReleaseDocumentResources has just set CurrentPage to null, so this branch depends
            // only on the new document having a page collection.
            if (this.CurrentPage == null && newDocument != null && newDocument.Pages != null)
            {
                // An empty page collection leaves CurrentPage null and the scroll bars untouched.
                this.CurrentPage = newDocument.Pages.FirstOrDefault();

                if (newDocument.Pages.Count > 0)
                {
                    this.Owner.VerticalScrollBar.Visibility = Microsoft.UI.Xaml.Visibility.Visible;
                    this.Owner.HorizontalScrollBar.Visibility = Microsoft.UI.Xaml.Visibility.Visible;
                }
            }

            this.PagesLayoutManager.UpdateLayout(this.ViewportSize);
            this.UpdatePresenterLayout();
        }

        /// <summary>
        /// Loads currently visible pages to cache.
        /// </summary>
        /// <param name="visiblePages">The collection of visible layout information.</param>
        internal void LoadPagesToCache(IEnumerable<FixedPageLayoutInfo> visiblePages)
        {
            // Without a document there is no cache manager, and the call does nothing.
            if (this.cacheManager != null)
            {
                this.cacheManager.LoadPagesToCache(this.EnumeratePages(visiblePages));
            }
        }

        /// <summary>
        /// Removes pages from cache.
        /// </summary>
        /// <param name="visiblePages">The collection of visible layout information.</param>
        internal void RemoveNonVisiblePagesFromCache(IEnumerable<FixedPageLayoutInfo> visiblePages)
        {
            if (this.cacheManager != null)
            {
                this.cacheManager.RemoveNonVisiblePagesFromCache(this.EnumeratePages(visiblePages));
            }
        }

        /// <summary>
        /// A null sequence is treated as empty. The enumeration is lazy, so pages are read only as
        /// the cache manager iterates.
        /// </summary>
        private IEnumerable<RadFixedPage> EnumeratePages(IEnumerable<FixedPageLayoutInfo> visiblePages)
        {
            foreach (FixedPageLayoutInfo info in visiblePages ?? Enumerable.Empty<FixedPageLayoutInfo>())
            {
                yield return info.FixedPage;
            }
        }

        /// <summary>
        /// Releases document-related resources.
        /// </summary>
        protected virtual void ReleaseDocumentResourcesOverride()
        {
        }

        /// <summary>
        /// Executes logic when a change of the owner's scale factor is detected.
        /// </summary>
        /// <param name="oldScaleFactor">The old scale factor.</param>
        /// <param name="newScaleFactor">The new scale factor.</param>
        protected virtual void DoOnScaleFactorChangedOverride(double oldScaleFactor, double newScaleFactor)
        {
            if (this.Owner != null)
            {
                // Offsets scale by the ratio of the new factor to the old one, so the same content
                // stays under the viewport. Going from 1.0 to 1.3 moves a 200 offset to 260. An
                // old factor of 0 leaves the offsets unchanged instead of dividing by zero.
                double unit = oldScaleFactor == 0 ? 1 : newScaleFactor / oldScaleFactor;
                double newHorizontalOffset = this.Owner.HorizontalScrollOffset * unit;
                double newVerticalOffset = this.Owner.VerticalScrollOffset * unit;

                this.Owner.ScrollToHorizontalOffset(newHorizontalOffset);
                this.Owner.ScrollToVerticalOffset(newVerticalOffset);
            }
        }

        /// <summary>
        /// Releases any services that were initialized in the <see cref="Initialize"/> method.
        /// </summary>
        protected virtual void ReleaseOverride()
        {
        }

        /// <summary>
        /// Processes pointer pressed event.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnPointerPressed(Microsoft.UI.Xaml.Input.PointerRoutedEventArgs e)
        {
            base.OnPointerPressed(e);

            // Only left-button presses are processed. Other buttons are passed on with Handled
            // left as the base class set it.
            if (e.GetCurrentPoint(this).Properties.PointerUpdateKind != Microsoft.UI.Input.PointerUpdateKind.LeftButtonPressed)
            {
                return;
            }

            this.Focus(Microsoft.UI.Xaml.FocusState.Pointer);

            // The stored position is shared by move, release and the cursor update, so it always
            // holds the last known pointer location.
            this.mousePosition = e.GetCurrentPoint(this).Position;

            PointerLeftButtonDownArgs args = new PointerLeftButtonDownArgs()
            {
                CtrlPressed = ((int)e.KeyModifiers & (int)global::Windows.System.VirtualKeyModifiers.Control) == (int)global::Windows.System.VirtualKeyModifiers.Control,
                Position = this.mousePosition,
                Source = SourceType.Mouse
            };

            this.pointerHandlersController.RegisterLeftButtonDown(args);

            // The pointer is captured only when a handler took the press, so a drag keeps
            // receiving moves after it leaves the control.
            if (args.IsHandled)
            {
                this.CapturePointer(e.Pointer);
            }

            e.Handled = args.IsHandled;
        }

        /// <summary>
        /// Processes pointer released.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnPointerReleased(Microsoft.UI.Xaml.Input.PointerRoutedEventArgs e)
        {
            base.OnPointerReleased(e);

            if (e.GetCurrentPoint(this).Properties.PointerUpdateKind != Microsoft.UI.Input.PointerUpdateKind.LeftButtonReleased)
            {
                return;
            }

            this.mousePosition = e.GetCurrentPoint(this).Position;

            PointerLeftButtonUpArgs args = new PointerLeftButtonUpArgs()
            {
                Position = this.mousePosition,
                Source = SourceType.Mouse
            };

            this.pointerHandlersController.RegisterLeftButtonUp(args);
            // Capture is released on every left-button release, whether or not a handler claimed
            // it.
            this.ReleasePointerCapture(e.Pointer);

            e.Handled = args.IsHandled;
        }

        /// <summary>
        /// Processes pointer move.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnPointerMoved(Microsoft.UI.Xaml.Input.PointerRoutedEventArgs e)
        {
            base.OnPointerMoved(e);

            global::Windows.Foundation.Point currentMousePosition = e.GetCurrentPoint(this).Position;
            // Move events at an unchanged position are dropped, so handlers and the cursor update
            // run only on real movement.
            if (this.mousePosition != currentMousePosition)
            {
                this.mousePosition = currentMousePosition;

                PointerMoveArgs args = new PointerMoveArgs()
                {
                    Position = this.mousePosition,
                    Source = SourceType.Mouse
                };

                this.pointerHandlersController.RegisterMove(args);
                // The cursor is recomputed after the handlers run, so it reflects any state the
                // move just changed.
                this.cursorDelayedExecution.Invoke();
            }
        }

        /// <summary>
        /// Processes pointer wheel changed event.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnPointerWheelChanged(Microsoft.UI.Xaml.Input.PointerRoutedEventArgs e)
        {
            // Without an owner the event returns before the base handler runs, so nothing handles
            // the wheel.
            if (this.Owner == null)
            {
                return;
            }

            base.OnPointerWheelChanged(e);

            double delta = e.GetCurrentPoint(this).Properties.MouseWheelDelta;
            // Ctrl plus wheel zooms by a factor of 1.3 per notch. A delta of exactly 0 counts as
            // zoom out.
            if (((int)e.KeyModifiers & (int)global::Windows.System.VirtualKeyModifiers.Control) == (int)global::Windows.System.VirtualKeyModifiers.Control)
            {
                if (delta > 0)
                {
                    this.Owner.ScaleFactor = GetValidScaleFactor(this.Owner.ScaleFactor * 1.3);
                }
                else
                {
                    this.Owner.ScaleFactor = GetValidScaleFactor(this.Owner.ScaleFactor / 1.3);
                }

                e.Handled = true;
            }
            else if (this.Owner.CanVerticallyScroll)
            {
                // A positive wheel delta scrolls toward the top. A delta of 120 at offset 500
                // scrolls to 380.
                this.Owner.ScrollToVerticalOffset(this.Owner.VerticalScrollOffset - delta);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Updates the scroll bars properties in the owner, if an owner exists.
        /// </summary>
        /// <param name="viewportSize">The size of the viewport.</param>
        protected void UpdateScrollBars(global::Windows.Foundation.Size viewportSize)
        {
            if (this.Owner != null)
            {
                // The scroll range is content size minus viewport. Content of 3000 in an 800
                // viewport gives a maximum of 2200, and content smaller than the viewport hides
                // the bar.
                UpdateScrollBar(viewportSize.Height, this.PagesLayoutManager.ContentSize.Height - viewportSize.Height, this.Owner.VerticalScrollBar);
                UpdateScrollBar(viewportSize.Width, this.PagesLayoutManager.ContentSize.Width - viewportSize.Width, this.Owner.HorizontalScrollBar);
            }
        }

        private static double GetValidScaleFactor(double scaleFactor)
        {
            // The scale factor is clamped to the range 0.008 to 20. Zooming in from 18 asks for
            // 23.4 and gets 20.
            return Math.Min(Math.Max(0.008, scaleFactor), 20);
        }

        private void ReleaseDocumentResources()
        {
            if (this.cacheManager != null)
            {
                this.cacheManager.ReleaseCache();
                this.cacheManager = null;
            }

            // Every visible presenter returns to the pool. The dictionary is cleared after the
            // loop because changing it while enumerating would throw.
            foreach (FixedPagePresenter presenter in this.VisiblePresenters.Values)
            {
                presenter.Release();
                this.releasedPresenters.Push(presenter);
            }

            this.VisiblePresenters.Clear();

            // The canvas is emptied separately, so no pooled presenter stays in the visual tree.
            this.LayoutRoot.Children.Clear();
            this.PagesLayoutManager.Release();

            this.CurrentPage = null;

            this.ReleaseDocumentResourcesOverride();
        }

        private void CopyPropertiesFrom(IFixedDocumentPresenter presenter)
        {
            FixedDocumentPresenterBase basePresenter = presenter as FixedDocumentPresenterBase;

            // The helper is replaced only when it differs. This presenter's own resource cache is
            // cleared first because that helper is no longer used.
            if (basePresenter != null && this.UIElementsHelper != basePresenter.UIElementsHelper)
            {
                this.UIElementsHelper.ClearResourceCache();
                this.uiElementsHelper = basePresenter.UIElementsHelper;
            }
        }

        private void AttachToDocumentEvents(RadFixedDocument document)
        {
            if (UIHelper.AreTextOperationsSupported(document))
            {
                // Handlers are attached only for documents that support text operations. Detaching
                // uses the same check, so attach and detach stay balanced.
                document.CaretPosition.PositionChanged += this.CaretPosition_PositionChanged;
                document.Selection.SelectionChanged += this.Selection_SelectionChanged;
            }
        }

        private void DetachFromDocumentEvents(RadFixedDocument document)
        {
            if (UIHelper.AreTextOperationsSupported(document))
            {
                document.CaretPosition.PositionChanged -= this.CaretPosition_PositionChanged;
                document.Selection.SelectionChanged -= this.Selection_SelectionChanged;
            }
        }

        private void InitializeDocumentResources(RadFixedDocument document)
        {
            if (document != null)
            {
                // The cache manager takes the offset and helper values current at this moment.
                this.cacheManager = new VisiblePagesCacheManager(
                    document,
                    this.uiElementsHelper,
                    this.VisiblePagesCacheOffset);
            }
        }

        /// <summary>
        /// Attaches to owner events.
        /// </summary>
        /// <param name="owner">The owner.</param>
        private void AttachToOwnerEvents(IFixedDocumentViewer owner)
        {
            if (owner != null)
            {
                owner.ScaleFactorChanged += this.Owner_ScaleFactorChanged;

                if (owner.HorizontalScrollBar != null)
                {
                    owner.HorizontalScrollBar.Scroll += this.ScrollBar_Scroll;
                }

                if (owner.VerticalScrollBar != null)
                {
                    owner.VerticalScrollBar.Scroll += this.ScrollBar_Scroll;
                }
            }
        }

        /// <summary>
        /// Detaches from owner events.
        /// </summary>
        /// <param name="owner">The owner.</param>
        private void DetachFromOwnerEvents(IFixedDocumentViewer owner)
        {
            if (owner != null)
            {
                owner.ScaleFactorChanged -= this.Owner_ScaleFactorChanged;

                if (owner.HorizontalScrollBar != null)
                {
                    owner.HorizontalScrollBar.Scroll -= this.ScrollBar_Scroll;
                }

                if (owner.VerticalScrollBar != null)
                {
                    owner.VerticalScrollBar.Scroll -= this.ScrollBar_Scroll;
                }
            }
        }

        /// <summary>
        /// Called when the owner's scroll has changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        private void ScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            // Scrolling moves which pages are shown, so only arrange is redone, not measure.
            this.InvalidateArrange();
        }

        /// <summary>
        /// Handles the ScaleFactorChanged event of the Owner control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SynoNia.Xaml.Controls.PdfViewer.ScaleFactorChangedEventArgs"/> instance containing the event data.</param>
        private void Owner_ScaleFactorChanged(object sender, ScaleFactorChangedEventArgs e)
        {
            // Offsets are rescaled before the layout is invalidated, so the next pass arranges at
            // the adjusted position.
            this.DoOnScaleFactorChanged(e.OldScaleFactor, e.NewScaleFactor);
            this.UpdatePresenterLayout();
        }

        private void DoOnScaleFactorChanged(double oldScaleFactor, double newScaleFactor)
        {
            this.DoOnScaleFactorChangedOverride(oldScaleFactor, newScaleFactor);
        }

        private void CaretPosition_PositionChanged(object sender, EventArgs e)
        {
            if (this.Owner != null)
            {
                this.UpdateScrollOffsetFromPosition(this.Owner.Document.CaretPosition);
            }
        }

        /// <summary>
        /// Updates the scroll offset from position.
        /// </summary>
        /// <param name="position">The position.</param>
        protected abstract void UpdateScrollOffsetFromPosition(Telerik.Windows.Documents.Fixed.Text.TextPosition position);

        private void Selection_SelectionChanged(object sender, EventArgs e)
        {
            // A selection change only redraws the page layers, so arrange is enough.
            this.InvalidateArrange();
        }

        internal global::Windows.Foundation.Point GetDocumentPointFromViewPoint(global::Windows.Foundation.Point viewPoint)
        {
            // Document coordinates are view coordinates plus the scroll offsets. The view point
            // (10,20) at offsets (0,1000) maps to (10,1020).
            return new global::Windows.Foundation.Point(viewPoint.X + this.Owner.HorizontalScrollOffset, viewPoint.Y + this.Owner.VerticalScrollOffset);
        }

        void IFixedDocumentPresenter.InvalidateMeasure()
        {
            this.InvalidateMeasure();
        }

        void IFixedDocumentPresenter.InvalidateArrange()
        {
            this.InvalidateArrange();
        }
    }
}
