/*
 * Renders a RadRichTextBox document onto one canvas, page by page, so a print dialog can print it.
 * Print lays out the document and builds one rectangle per non-slice top-level layout box. It then
 * gives a RadPaginator a callback that sets currentPrintPage and lays out the same canvas again
 * for each page. Measure and arrange use currentPrintPage and IsPrinting to choose the section
 * whose header and footer are shown, the viewport handed to the UI layers, and the canvas rotation
 * and scale. Layers are built once from the first owner's builder and refilled whenever the owner
 * or the document changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Model.Fields;
using Telerik.Windows.Documents.Model.Notes;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.UI.Layers;
using Telerik.Windows.Documents.Utils;

namespace Telerik.Windows.Documents.UI
{
    public class DocumentPrintPresenter : ContentControl, IDocumentEditorPresenter, IUILayerContainer
    {
        #region Fields

        /// <summary>
        /// Source of the document, the layer builder and the comment settings; every layout method
        /// dereferences it, so an owner must be assigned before layout runs.
        /// </summary>
        private RadRichTextBox owner;
        /// <summary>
        /// Created once in the constructor and reused; SetupUILayers attaches it to the
        /// header-footer layer, and ClearLayers cleans it up.
        /// </summary>
        private HeaderFooterContainer headerFooterContainer;
        /// <summary>
        /// Index shared by GetSectionLayoutBoxToDisplay and printPageSizes, which count the same
        /// non-slice child boxes, so one value picks both the section and its page rectangle;
        /// BeginPrint resets it to 0 and the paginator callback sets it for each page.
        /// </summary>
        private int currentPrintPage;
        /// <summary>
        /// Rebuilt by CalculatePrintPageSizes at the start of each print and read only while
        /// IsPrinting is true.
        /// </summary>
        private List<RectangleF> printPageSizes;
        private Canvas editorCanvas;
        /// <summary>
        /// Printable size reported by the dialog in Print, zero until the first print; it decides
        /// rotation and shrink scaling.
        /// </summary>
        private SizeF printableArea;

        /// <summary>
        /// Ensures layers are built only for the first non-null owner; later owners reuse the same
        /// stack.
        /// </summary>
        private bool uiLayersInitialized;

        #endregion

        #region Events

        public event EventHandler PrintingStarted;

        public event EventHandler<PrintCompletedEventArgs> PrintingCompleted;

        #endregion

        #region Properties

        /// <summary>
        /// The presenter has no scroll viewer, so every offset, scrollable and viewport member
        /// reports zero.
        /// </summary>
        double IDocumentEditorPresenter.HorizontalOffset
        {
            get
            {
                return 0;
            }
        }

        double IDocumentEditorPresenter.VerticalOffset
        {
            get
            {
                return 0;
            }
        }

        double IDocumentEditorPresenter.ScrollableHeight
        {
            get
            {
                return 0;
            }
        }

        double IDocumentEditorPresenter.ScrollableWidth
        {
            get
            {
                return 0;
            }
        }

        double IDocumentEditorPresenter.ViewportHeight
        {
            get
            {
                return 0;
            }
        }

        double IDocumentEditorPresenter.ViewportWidth
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Always reports true; values assigned to it are discarded.
        /// </summary>
        public bool IsFocusable
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the editor to which the editor presenter is related.
        /// </summary>
        public RadRichTextBox Owner
        {
            get
            {
                return this.owner;
            }
            set
            {
                // Assigning the owner already held returns early, so layers are not cleared and
                // rebuilt for nothing.
                if (this.owner == value)
                {
                    return;
                }

                // Layers are cleared while the old owner is still set and filled again only after
                // the new owner is stored.
                this.OnOwnerChanging();
                this.owner = value;
                this.OnOwnerChanged();
            }
        }

        IDocumentEditorPresenterContainer IUILayerContainer.Owner
        {
            get
            {
                return this.Owner;
            }
        }

        /// <summary>
        /// While true, layout uses the current page's rectangle from printPageSizes instead of the
        /// available size, and shrink scaling may apply.
        /// </summary>
        public bool IsPrinting { get; set; }

        public PrintSettings Settings { get; set; }

        /// <summary>
        /// Gets the UI layers' stack.
        /// </summary>
        public UILayerStack UILayers { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the canvas that hosts every layer and is itself the visual handed to the
        /// printer; UI layers are built only when an owner is assigned.
        /// </summary>
        public DocumentPrintPresenter(PrintSettings settings)
        {
            this.DefaultStyleKey = typeof(DocumentPrintPresenter);

            this.Settings = settings;
            this.editorCanvas = new Canvas();
            this.Content = this.editorCanvas;

            this.InitializeHeaderFooterLayers();
        }
        #endregion

        #region Methods

        /// <summary>
        /// A print page has a fixed position, so both scroll requests throw NotSupportedException.
        /// </summary>
        void IDocumentEditorPresenter.ScrollToHorizontalOffset(double offset)
        {
            throw new NotSupportedException();
        }

        void IDocumentEditorPresenter.ScrollToVerticalOffset(double offset)
        {
            throw new NotSupportedException();
        }

        void IDocumentEditorPresenter.InvalidatePresenterMeasure()
        {
            this.InvalidateMeasure();
        }

        void IDocumentEditorPresenter.InvalidatePresenterArrange()
        {
            this.InvalidateArrange();
        }

        /// <summary>
        /// Interface members with no printing counterpart do nothing.
        /// </summary>
        void IDocumentEditorPresenter.HandlePageUp()
        {
        }

        void IDocumentEditorPresenter.HandlePageDown()
        {
        }

        void IDocumentEditorPresenter.ScrollToNote(Note note)
        {
        }

        bool IDocumentEditorPresenter.IsFocused
        {
            get
            {
                return false;
            }
        }

        void IDocumentEditorPresenter.UpdateScrollOffsetFromDocumentPosition(DocumentPosition position)
        {
        }

        public void UpdateProofingTextDecoration()
        {
        }

        private void InitializeHeaderFooterLayers()
        {
            this.headerFooterContainer = new HeaderFooterContainer(this);
            this.headerFooterContainer.HasFadeInReadOnlyMode = false;
        }

        /// <summary>
        /// Layers are emptied first, the header/footer container is attached next, and then each
        /// layer's element is appended to the canvas in stack order, so later layers draw above
        /// earlier ones. If there is no header-footer layer, or it is not a UIElementsLayer, the
        /// container is not shown.
        /// </summary>
        private void SetupUILayers()
        {
            this.ClearLayers();
            this.editorCanvas.Children.Clear();

            UIElementsLayer headerFooterLayer = this.UILayers.GetLayerByName(DefaultUILayers.HeaderFooterLayer) as UIElementsLayer;
            if (headerFooterLayer != null)
            {
                headerFooterLayer.AddChild(this.headerFooterContainer);
            }

            foreach (IUILayer layer in this.UILayers)
            {
                this.editorCanvas.Children.Add(layer.GetLayerUIElement());
            }
        }

        private void ClearLayers()
        {
            foreach (IUILayer layer in this.UILayers)
            {
                layer.ClearChildren();
            }

            // The shared header/footer container is reset here as well, and SetupUILayers adds it
            // again.
            this.headerFooterContainer.CleanUp();
        }

        /// <summary>
        /// IsLayerSupported returns false for any layer whose Name matches one of these names
        /// exactly, using List.Contains.
        /// </summary>
        private static readonly List<string> UnsupportedLayers = new List<string>
        {
            DefaultUILayers.PagesLayer,
            DefaultUILayers.ForegroundLayer,
            DefaultUILayers.SelectionLayer,
            DefaultUILayers.AdornerLayer,
            DefaultUILayers.HeaderFooterOverlayLayer,
            DefaultUILayers.ProofingErrorsDecoration,
            DefaultUILayers.TableMovementLayer,
            DefaultUILayers.FormattingSymbolsLayer,
        };

        public bool IsLayerSupported(IUILayer layer)
        {
            return !UnsupportedLayers.Contains(layer.Name);
        }

        /// <summary>
        /// Every layer gets the same context: the given viewport, this presenter and the section
        /// for currentPrintPage, which is null when that index lands on a box that is not a
        /// section.
        /// </summary>
        private void UpdateUILayersViewPortSize(RectangleF viewPort)
        {
            var context = new UILayerUpdateContext(null, viewPort, this, this.GetSectionLayoutBoxToDisplay());
            foreach (IUILayer layer in this.UILayers)
            {
                layer.UpdateViewPort(context);
            }
        }

        private void ArrnageUILayers()
        {
            foreach (IUILayer layer in this.UILayers)
            {
                layer.ArrangeChildren();
            }
        }

        /// <summary>
        /// Skipped when there was no previous owner, which also keeps ClearLayers from running
        /// before the layer stack exists.
        /// </summary>
        private void OnOwnerChanging()
        {
            if (this.owner == null)
            {
                return;
            }

            this.DoOnDocumentChanging();
        }

        private void OnOwnerChanged()
        {
            if (this.owner == null)
            {
                return;
            }

            // Layers come only from the builder of the first non-null owner; later owner changes
            // reuse that stack.
            if (!this.uiLayersInitialized)
            {
                InitializeUILayers(this.owner.UILayersBuilder);
                this.uiLayersInitialized = true;
            }

            this.DoOnDocumentChanged();
        }

        public void DoOnDocumentChanging()
        {
            this.ClearLayers();
        }

        public void DoOnDocumentChanged()
        {
            this.SetupUILayers();
        }

        /// <summary>
        /// Invalidating both passes and then calling UpdateLayout makes MeasureOverride and
        /// ArrangeOverride run right away, so the canvas shows currentPrintPage before it is
        /// returned.
        /// </summary>
        private void UpdateEditorLayout()
        {
            this.InvalidateMeasure();
            this.InvalidateArrange();
            this.UpdateLayout();
        }

        /// <summary>
        /// Replaces the stack with an empty one and lets the builder fill it, passing this
        /// presenter as the container.
        /// </summary>
        private void InitializeUILayers(UILayersBuilder builder)
        {
            this.UILayers = new UILayerStack();
            builder.BuildUILayers(this);
        }

        public void FocusCaret()
        {
        }

        public void ShowCaret()
        {
        }

        public void HideCaret()
        {
        }

        public void UpdateCaretSize()
        {
        }

        /// <summary>
        /// Gets the current section bounds in view which are relative to the top left corner of the editor viewport.
        /// </summary>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        Rect IDocumentEditorPresenter.GetCurrentSectionBoundsInView()
        {
            return Rect.Empty;
        }

        public DocumentPosition GetDocumentPositionFromViewPoint(Point viewPoint)
        {
            throw new System.NotImplementedException();
        }

        public Point GetDocumentPointFromViewPoint(Point viewPoint)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Returns the origin for any position.
        /// </summary>
        public Point GetViewPointFromDocumentPosition(DocumentPosition position)
        {
            return new Point();
        }

        /// <summary>
        /// Recreates the presenter's UI.
        /// </summary>
        public void RecreateUI()
        {
            this.SetupUILayers();
        }

        /// <summary>
        /// Walks the document's top-level layout boxes. Slice sections are skipped without being
        /// counted, and non-section boxes are counted, as CalculatePrintPageSizes does. Example:
        /// for children [section A, slice, section B] and currentPrintPage 1, it returns B. It
        /// returns null when the index lands on a box that is not a section or runs past the end.
        /// </summary>
        private SectionLayoutBox GetSectionLayoutBoxToDisplay()
        {
            SectionLayoutBox sectionLayoutBox = null;
            int index = 0;
            foreach (var layoutBox in this.Owner.Document.DocumentLayoutBox.ChildLayoutBoxes)
            {
                SectionLayoutBox section = layoutBox as SectionLayoutBox;
                if (section != null)
                {
                    if (section.IsSlice)
                    {
                        continue;
                    }

                    if (index == this.currentPrintPage)
                    {
                        sectionLayoutBox = section;
                        break;
                    }
                }

                index++;
            }

            return sectionLayoutBox;
        }

        /// <summary>
        /// Measures and arranges the document, sizes the canvas, refreshes the headers, footers and
        /// layers for the current page, and returns the available size with any infinite dimension
        /// replaced.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            // first measure to make sure all boxes are moved to the layout phase
            this.Owner.Document.Measure(RadDocument.MAX_DOCUMENT_SIZE);

            // now do the real arrange
            this.Owner.Document.Arrange(new RectangleF(PointF.Empty, this.Owner.Document.DesiredSize));

            // An infinite available dimension takes the rounded-up document size, for example a
            // desired height of 1055.2 becomes 1056. The canvas then takes the document's width
            // but the available height.
            Size truncatedSize = this.Owner.Document.DesiredSize.ToSize();
            if (double.IsPositiveInfinity(availableSize.Height))
            {
                availableSize.Height = Math.Ceiling(truncatedSize.Height);
            }

            if (double.IsPositiveInfinity(availableSize.Width))
            {
                availableSize.Width = Math.Ceiling(truncatedSize.Width);
            }

            truncatedSize.Height = availableSize.Height;

            // Both bodies are invalidated before UpdateUI so the header and footer are rebuilt for
            // the section of currentPrintPage.
            this.headerFooterContainer.HeaderPresenter.InvalidateBody();
            this.headerFooterContainer.FooterPresenter.InvalidateBody();
            this.headerFooterContainer.UpdateUI(this.GetSectionLayoutBoxToDisplay());

            this.editorCanvas.Width = truncatedSize.Width;
            this.editorCanvas.Height = truncatedSize.Height;

            // While printing this is the current page's rectangle, so the layers get that page as
            // their viewport.
            RectangleF visibleDocumentRectangle = this.GetVisibleDocumentRectangle(availableSize);
            SizeF availablePresenterSize = new SizeF(visibleDocumentRectangle.Width, visibleDocumentRectangle.Height);

            // The comments layer is refreshed only when the owner shows comments and the layer
            // found by that name is a CommentsUILayer.
            if (this.Owner.ShowComments)
            {
                var layer = this.UILayers.GetLayerByName(DefaultUILayers.CommentsLayer) as CommentsUILayer;
                if (layer != null)
                {
                    layer.DoOnPresentationChanged();
                }
            }

            this.UpdateUILayersViewPortSize(new RectangleF(visibleDocumentRectangle.X, visibleDocumentRectangle.Y, availablePresenterSize.Width, availablePresenterSize.Height));
            this.ArrnageUILayers();

            base.MeasureOverride(availableSize);
            return availableSize;
        }

        /// <summary>
        /// Replaces the width with the page rectangle width computed from the current section and
        /// the comment pane settings, then rotates and scales the canvas; finalSize is returned
        /// unchanged.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            RectangleF visibleDocumentRectangle = this.GetVisibleDocumentRectangle(finalSize);
            SizeF availablePresenterSize = new SizeF(visibleDocumentRectangle.Width, visibleDocumentRectangle.Height);

            float availableDocumentRectangleWidth = DocumentPrintLayoutPresenter.CalculatePageRectangleWidth(this.Owner.Document, this.GetSectionLayoutBoxToDisplay(), availablePresenterSize.Width, (float)this.Owner.CommentPaneMinWidth, this.Owner.ShowComments);
            availablePresenterSize.Width = availableDocumentRectangleWidth;

            this.SetEditorCanvasTransform(availablePresenterSize);

            base.ArrangeOverride(new Size(availablePresenterSize.Width, availablePresenterSize.Height));

            return finalSize;
        }

        /// <summary>
        /// Rotates when the content's orientation differs from the printable area's, found by an
        /// XOR of the two width-greater-than-height tests. Turning 90 degrees about the origin
        /// moves the content to negative x, and the translate by workingSize.Width, which is the
        /// content height, moves it back. Example: content 1056x816 on a 768x1008 area gives
        /// landscape true, workingSize 816x1056 and a scale of about 0.941.
        /// </summary>
        private void SetEditorCanvasTransform(SizeF desiredSize)
        {
            bool landscape = (desiredSize.Width > desiredSize.Height) ^ (this.printableArea.Width > this.printableArea.Height );
            SizeF workingSize = landscape ? new SizeF(desiredSize.Height, desiredSize.Width) : desiredSize;
    
            float scaling = this.CalculateScaling(workingSize, this.printableArea);

            var transform = new TransformGroup();
            if (landscape)
            {
                transform.Children.Add(new RotateTransform() { Angle = 90 });
                transform.Children.Add(new TranslateTransform() { X = workingSize.Width });
            }
            transform.Children.Add(new ScaleTransform() { ScaleX = scaling, ScaleY = scaling });

            this.editorCanvas.RenderTransformOrigin = new Point(0, 0);
            this.editorCanvas.RenderTransform = transform;
        }

        /// <summary>
        /// Indexes printPageSizes directly, so currentPrintPage must be in its range whenever
        /// IsPrinting is true.
        /// </summary>
        private RectangleF GetVisibleDocumentRectangle(Size finalSize)
        {
            RectangleF visibleRectangle;
            if (this.IsPrinting)
            {
                visibleRectangle = this.printPageSizes[this.currentPrintPage];
            }
            else
            {
                visibleRectangle = new RectangleF(PointF.Empty, finalSize.ToSizeF());
            }

            return visibleRectangle;
        }

        /// <summary>
        /// Only shrinks. Each axis factor is printable divided by desired when desired is larger,
        /// otherwise 1, and the smaller factor is used so the aspect ratio is kept. The result is 1
        /// unless printing with ShrinkToPageSize. Example: 816x1056 into 768x1008 gives 0.941 and
        /// 0.955, so 0.941 is used.
        /// </summary>
        private float CalculateScaling( SizeF desiredSize, SizeF printableArea )
        {
            if ( this.Settings.PrintScaling == PrintScaling.ShrinkToPageSize && this.IsPrinting )
            {
                float scaling = 1;
                if ( desiredSize.Width > printableArea.Width )
                {
                    scaling = printableArea.Width / desiredSize.Width;
                }

                float heightScaling = 1;
                if ( desiredSize.Height > printableArea.Height )
                {
                    heightScaling = printableArea.Height / desiredSize.Height;
                }

                float minScaling = Math.Min( scaling, heightScaling );

                return minScaling;
            }

            return 1;
        }

        public void ShowDropMarker(DocumentPosition position)
        {
        }

        public void MoveDropMarker(DocumentPosition position)
        {
        }

        public void HideDropMarker()
        {
        }

        /// <summary>
        /// Layout runs before the page rectangles are collected so the layout boxes are current.
        /// IsPrinting is set last because otherwise GetVisibleDocumentRectangle would index
        /// printPageSizes during that layout, before the list is rebuilt.
        /// </summary>
        private void BeginPrint()
        {
            this.currentPrintPage = 0;
            this.UpdateEditorLayout();
            this.CalculatePrintPageSizes();

            this.IsPrinting = true;
        }

        private void EndPrint(PrintCompletedEventArgs e)
        {
            this.IsPrinting = false;
            this.OnPrintingCompleted(e);
        }

        /// <summary>
        /// PrintingStarted fires before any layout. PrintingCompleted always fires from the finally
        /// block, carrying the caught exception or null, and the exception is not thrown again.
        /// </summary>
        public void Print(PrintDialog printDialog, PrintSettings settings)
        {
            this.OnPrintingStarted();

            var printPageSize = new Size
                {
                    Width = printDialog.PrintableAreaWidth,
                    Height = printDialog.PrintableAreaHeight
                };

            this.printableArea = printPageSize.ToSizeF();

            // Lays the canvas out at exactly one printable page; runs once before BeginPrint and
            // again for every page.
            Action updateEditorCanvasLayout = () =>
            {
                this.editorCanvas.Measure(printPageSize);
                this.editorCanvas.Arrange(new Rect(0, 0, printPageSize.Width, printPageSize.Height));
            };

            updateEditorCanvasLayout();

            this.BeginPrint();

            Exception error = null;
            try
            {
                // A start at or below 0 becomes 1, and an end of 0 or past the page count becomes
                // the page count, so 0..0 over 5 pages gives 1..5. When the user picked pages in
                // the dialog, the dialog's range replaces this one as it is.
                PageRange pageRange = settings.PageRange;

                if (pageRange.PageFrom <= 0)
                {
                    pageRange.PageFrom = 1;
                }

                if (pageRange.PageTo == 0 || pageRange.PageTo > this.printPageSizes.Count)
                {
                    pageRange.PageTo = this.printPageSizes.Count;
                }

                if (printDialog.PageRangeSelection == PageRangeSelection.UserPages)
                {
                    pageRange = printDialog.PageRange;
                }

                // The callback reuses one canvas for every page. It pins the canvas to the
                // top-left, sets currentPrintPage to the requested page and runs layout before
                // returning the canvas.
                RadPaginator paginator = new RadPaginator(printPageSize, pageNumber => 
                {
                    this.editorCanvas.VerticalAlignment = VerticalAlignment.Top;
                    this.editorCanvas.HorizontalAlignment = HorizontalAlignment.Left;
                    this.currentPrintPage = pageNumber;
                    this.UpdateEditorLayout();
                    updateEditorCanvasLayout();

                    return this.editorCanvas;
                },
                pageRange);
                printDialog.PrintDocument(paginator, this.Settings.DocumentName);
            }
            catch (Exception ex)
            {
                error = ex;
            }
            finally
            {
                this.EndPrint(new PrintCompletedEventArgs(error));
            }
        }

        /// <summary>
        /// Adds one rectangle per top-level layout box except slice sections, in the same order
        /// GetSectionLayoutBoxToDisplay counts them. Sections keep their ControlBoundingRectangle
        /// position but take their section's ActualPageSize as width and height; other boxes keep
        /// their bounding rectangle.
        /// </summary>
        private void CalculatePrintPageSizes()
        {
            this.printPageSizes = new List<RectangleF>();

            foreach (var layoutBox in this.Owner.Document.DocumentLayoutBox.ChildLayoutBoxes)
            {
                var controlBoundingRectangle = layoutBox.ControlBoundingRectangle;

                SectionLayoutBox section = layoutBox as SectionLayoutBox;
                if (section != null)
                {
                    if (section.IsSlice)
                    {
                        continue;
                    }

                    SizeF actualPageSize = section.AssociatedSection.ActualPageSize;
                    controlBoundingRectangle.Width = actualPageSize.Width;
                    controlBoundingRectangle.Height = actualPageSize.Height;
                }

                this.printPageSizes.Add(controlBoundingRectangle);
            }
        }

        private void OnPrintingStarted()
        {
            if (this.PrintingStarted != null)
            {
                this.PrintingStarted(this, EventArgs.Empty);
            }
        }

        private void OnPrintingCompleted(PrintCompletedEventArgs e)
        {
            if (this.PrintingCompleted != null)
            {
                this.PrintingCompleted(this, e);
            }
        }
        #endregion



        /// <summary>
        /// Forwards to the control's own HorizontalAlignment.
        /// </summary>
        HorizontalAlignment IDocumentEditorPresenter.HorizontalAlignment
        {
            get
            {
                return this.HorizontalAlignment;
            }
            set
            {
                this.HorizontalAlignment = value;
            }
        }

        void IDocumentEditorPresenter.UpdateLayout()
        {
            this.UpdateLayout();
        }
    }
}
