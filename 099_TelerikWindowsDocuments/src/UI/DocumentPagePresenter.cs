/*
 * Shows one section layout box, meaning one page, of the owner's document on a canvas built from a
 * stack of UI layers, and draws the caret, the image adorner and header/footer editing UI over it.
 * Setting Owner drives setup. The first non-null owner builds the layer stack and the caret once.
 * Each later change unsubscribes from the current document and clears the layers, then subscribes
 * to the new document and refills the canvas from the layers. During measure the whole document is
 * measured and arranged, the page's section box is found by SectionBoxIndex and cached, and every
 * layer gets a viewport in page coordinates. Mouse handlers record click sources in the owner's
 * header/footer context and switch header/footer edit mode on double clicks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.UI.Adorner;
using Telerik.Windows.Documents.UI.Layers;
using System.Windows.Automation;
using Telerik.Windows.Documents.UI.Layers.TextDecorationLayers;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// Implements IUILayerContainer, so the owner's UILayersBuilder fills this presenter's UILayers
    /// stack; IsLayerSupported accepts every layer.
    /// </summary>
    public class DocumentPagePresenter : ContentControl, IUILayerContainer
    {
        /// <summary>
        /// Assigned only through the Owner setter, which runs teardown against the old value before
        /// the assignment and setup after it.
        /// </summary>
        IDocumentEditorPresenterContainer owner;

        /// <summary>
        /// Set to the displayed section box's top on every measure and arrange, and subtracted from
        /// the caret's Y so that document coordinates become page-local.
        /// </summary>
        double verticalScrollOffset;
        /// <summary>
        /// Subtracted from the caret's X coordinate in SetCaretPosition and passed to the layers as
        /// the X part of the viewport offset.
        /// </summary>
        double horizontalScrollOffset;

        /// <summary>
        /// Created once by InitializeCaret for the first non-null owner; the members that touch it
        /// assume an owner has already been set.
        /// </summary>
        Caret caretUI;

        /// <summary>
        /// Filled in MeasureOverride with the section box's document top and page size, then read
        /// by measure and arrange to offset and clip the viewport.
        /// </summary>
        RectangleF currentPageBoundingRectangle;

        readonly Canvas pageCanvas;

        /// <summary>
        /// Taken from the owner's object pool in InitImageAdorner and given back in
        /// ClearImageAdorner; it is null between those two calls.
        /// </summary>
        ImageAdornerUI imageAdornerUI;

        /// <summary>
        /// Given relative to the page; measure and arrange offset it by the page's document
        /// location before intersecting it with the page.
        /// </summary>
        RectangleF viewportRectangle;

        MouseSelectionHandler mouseSelectionHandler;
        KeyboardSelectionHandler keyboardSelectionHandler;
        /// <summary>
        /// Built together with the caret and bound to it; the two selection handlers above are only
        /// stored through their public setters.
        /// </summary>
        CaretTextInputHandler caretTextInputHandler;

        /// <summary>
        /// Reset when SectionBoxIndex changes, when the document presentation changes and at the
        /// start of every measure; a cached box that reports IsRemoved is also ignored.
        /// </summary>
        SectionLayoutBox cachedSectionBoxToDisplay;

        /// <summary>
        /// Backs SectionBoxIndex, the zero-based position of this page's box among the document
        /// layout box's children.
        /// </summary>
        int pageNumber;

        /// <summary>
        /// Time of the previous left button down seen by CheckMultipleClick; it starts at
        /// DateTime.MinValue, so the first click never counts as a repeat.
        /// </summary>
        DateTime lastRegisteredButtonDown;

        HeaderFooterEditModeOverlay headerFooterEditModeOverlay;
        /// <summary>
        /// Holds the header and footer presenters; it becomes part of the visual tree only when
        /// SetupUILayers attaches it to the header/footer layer.
        /// </summary>
        HeaderFooterContainer headerFooterContainer;

        /// <summary>
        /// True once SetupUILayers has attached the header/footer container, which happens only for
        /// non-slice pages whose stack has that layer. It gates hit testing, header/footer updates
        /// and the extra invalidation.
        /// </summary>
        bool isHeaderFooterContainerAddedToUI;

        /// <summary>
        /// Makes the layer stack and caret get built only once, even when the owner is later
        /// replaced.
        /// </summary>
        bool isUIInitialized;

        /// <summary>
        /// Represents a slice of a layout.
        /// </summary>
        bool isSlice;

        /// <summary>
        /// Layers and the caret are not created here because both need an owner; the header/footer
        /// objects are built now but only attached later in SetupUILayers.
        /// </summary>
        public DocumentPagePresenter()
        {
            // The presenter itself is skipped by Tab navigation; keyboard focus is given to the
            // caret element through FocusCaret.
            this.IsTabStop = false;

            this.HorizontalAlignment = HorizontalAlignment.Center;
            this.Cursor = System.Windows.Input.Cursors.IBeam;

            this.pageCanvas = new Canvas();
            AutomationProperties.SetAutomationId(this.pageCanvas, "PageCanvas");
            this.Content = this.pageCanvas;

            this.InitializeHeaderFooterLayers();

            this.Loaded += new RoutedEventHandler(this.DocumentPagePresenter_Loaded);

            this.MouseLeftButtonDown += this.DocumentPagePresenter_MouseLeftButtonDown;
            this.MouseLeftButtonUp += this.DocumentPagePresenter_MouseLeftButtonUp;
            this.MouseRightButtonUp += this.DocumentPagePresenter_MouseRightButtonUp;
        }

        /// <summary>
        /// Double clicks on either presenter enter header/footer edit mode for this page.
        /// </summary>
        private void InitializeHeaderFooterLayers()
        {
            this.headerFooterContainer = new HeaderFooterContainer(this);
            this.headerFooterContainer.HeaderPresenter.MouseDoubleClick += HeaderPresenter_MouseDoubleClick;
            this.headerFooterContainer.FooterPresenter.MouseDoubleClick += FooterPresenter_MouseDoubleClick;
            this.headerFooterEditModeOverlay = new HeaderFooterEditModeOverlay();
        }

        /// <summary>
        /// Places the page in the print layout presenter's canvas.
        /// </summary>
        internal void SetCanvasPosition(double left, double top)
        {
            // These are Canvas attached properties, so they only take effect while the presenter's
            // parent is a Canvas.
            Canvas.SetLeft(this, left);
            Canvas.SetTop(this, top);
        }

        internal HeaderFooterContainer HeaderFooterContainer
        {
            get
            {
                return this.headerFooterContainer;
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the segment is a slice.
        /// </summary>
        internal bool IsSlice
        {
            get
            {
                return this.isSlice;
            }
            // A slice gets ZIndex -1 so it draws behind sibling pages at 0 in the same panel.
            // SetupUILayers reads this flag, so changing it after the layers are set up does not
            // add or remove header/footer layers until the next document change.
            set
            {
                this.isSlice = value;
                Panel.SetZIndex(this, this.isSlice ? -1 : 0);
            }
        }

        /// <summary>
        /// Forwards to the caret, so it needs the caret to exist, which happens only after an owner
        /// is set.
        /// </summary>
        internal bool IsFocusable
        {
            get
            {
                return this.caretUI.Focusable;
            }
            set
            {
                this.caretUI.Focusable = value;
            }
        }

        public IDocumentEditorPresenterContainer Owner
        {
            get
            {
                return this.owner;
            }
            // The order matters: teardown runs while the old owner is still in the field so its
            // document is unsubscribed. The new owner's adorner settings are then copied, and
            // setup runs. Assigning the same owner does nothing, and assigning null only tears
            // down.
            internal set
            {
                if (owner == value)
                {
                    return;
                }

                this.OnOwnerChanging();

                this.owner = value;

                if (this.imageAdornerUI != null && this.owner != null)
                {
                    this.imageAdornerUI.ImageSelectionAdornerSettings = this.owner.ImageSelectionAdornerSettings;
                }

                this.OnOwnerChanged();
            }
        }

        public Telerik.Windows.Documents.Model.RectangleF ViewportRectangle
        {
            get
            {
                return viewportRectangle;
            }
            // Layout is invalidated only on a real change, so assigning an equal rectangle costs
            // nothing.
            set
            {
                if (viewportRectangle != value)
                {
                    viewportRectangle = value;
                    this.InvalidateLayout();
                }
            }
        }

        DocumentPosition CaretPosition
        {
            get { return this.Owner.Document.CaretPosition; }
        }

        public int SectionBoxIndex
        {
            get
            {
                return this.pageNumber;
            }
            // Only the cache is dropped; the next lookup walks to the new index. Measure is not
            // invalidated here.
            set
            {
                if (this.pageNumber != value)
                {
                    this.pageNumber = value;
                    this.cachedSectionBoxToDisplay = null;
                }
            }
        }

        public Panel PageCanvas
        {
            get { return this.pageCanvas; }
        }

        public UILayerStack UILayers { get; private set; }

        /// <summary>
        /// Valid only after a measure pass has run; until then it is the default rectangle.
        /// </summary>
        internal RectangleF CurrentPageBoundingRectangle
        {
            get
            {
                return this.currentPageBoundingRectangle;
            }
        }

        /// <summary>
        /// Every call stores the current time, and the result is true when less than CLICK_TIMESPAN
        /// milliseconds have passed since the previous call. It is called only in edit mode, so the
        /// stored time goes stale while the editor is outside edit mode.
        /// </summary>
        bool CheckMultipleClick()
        {
            DateTime previousClick = this.lastRegisteredButtonDown;
            this.lastRegisteredButtonDown = DateTime.Now;

            if ((this.lastRegisteredButtonDown - previousClick) < TimeSpan.FromMilliseconds(MouseSelectionHandler.CLICK_TIMESPAN))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Ignored when edit mode is already on. A RadRichTextBox owner goes through
        /// EditHeaderCommand if it can execute; otherwise the mode is set directly and this page is
        /// recorded as the source. The event is marked handled either way.
        /// </summary>
        void HeaderPresenter_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (this.Owner.IsInHeaderFooterEditMode)
            {
                return;
            }

            RadRichTextBox radRichTextBox = this.Owner as RadRichTextBox;

            if (radRichTextBox != null && radRichTextBox.Commands.EditHeaderCommand.CanExecute(null))
            {
                radRichTextBox.Commands.EditHeaderCommand.Execute();
            }
            else
            {
                this.PutInHeaderFooterEditingState(true);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Same flow as the header handler, using EditFooterCommand and passing false so the footer
        /// is recorded as the double-click source.
        /// </summary>
        void FooterPresenter_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (this.Owner.IsInHeaderFooterEditMode)
            {
                return;
            }

            RadRichTextBox radRichTextBox = this.Owner as RadRichTextBox;

            if (radRichTextBox != null && radRichTextBox.Commands.EditFooterCommand.CanExecute(null))
            {
                radRichTextBox.Commands.EditFooterCommand.Execute();
            }
            else
            {
                this.PutInHeaderFooterEditingState(false);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Recording this page as the double-click source lets UpdateHeaderFooterUI on this page
        /// clear it once the overlay is shown.
        /// </summary>
        void PutInHeaderFooterEditingState(bool isHeader)
        {
            this.Owner.IsInHeaderFooterEditMode = true;
            this.Owner.HeaderFooterUIContext.SetDoubleClickSource(this, isHeader);
        }

        /// <summary>
        /// Overload for callers that only need to know whether the click was in the header or
        /// footer, not which one.
        /// </summary>
        bool IsClickInsideHeaderOrFooterPresenter(MouseButtonEventArgs e)
        {
            bool isInHeader;
            return this.IsClickInsideHeaderOrFooterPresenter(e, out isInHeader);
        }

        /// <summary>
        /// Only the vertical position relative to each presenter is tested. The header is checked
        /// first, so a point inside both counts as the header. For example, a point 10 units below
        /// a 50-unit-tall header gives Y=10 and returns true with isInHeader true. The result is
        /// always false when the container is not attached.
        /// </summary>
        bool IsClickInsideHeaderOrFooterPresenter(MouseButtonEventArgs e, out bool isInHeader)
        {
            if (!this.isHeaderFooterContainerAddedToUI)
            {
                isInHeader = false;
                return false;
            }

            Point position = e.GetPosition(this.headerFooterContainer.HeaderPresenter);

            if (position.Y >= 0 && position.Y <= this.headerFooterContainer.HeaderPresenter.GetUIHeight())
            {
                isInHeader = true;
                return true;
            }

            isInHeader = false;

            position = e.GetPosition(this.headerFooterContainer.FooterPresenter);

            if (position.Y >= 0 && position.Y <= this.headerFooterContainer.FooterPresenter.GetUIHeight())
            {
                return true;
            }

            return false;
        }

        private void DocumentPagePresenter_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Recorded on every left press, before the edit mode check, so the context always
            // knows whether the latest click landed in the header/footer.
            this.Owner.HeaderFooterUIContext.SetLastClickSource(this.IsClickInsideHeaderOrFooterPresenter(e));

            // In edit mode every left press is marked handled. A quick second press outside the
            // header and footer leaves the mode, through ExitHeaderFooterEditModeCommand when a
            // RadRichTextBox allows it, otherwise by clearing the flag.
            if (this.Owner.IsInHeaderFooterEditMode)
            {
                // CheckMultipleClick is evaluated first, so it stores the press time even when the
                // click lands inside the header or footer.
                if (this.CheckMultipleClick() && !this.IsClickInsideHeaderOrFooterPresenter(e))
                {
                    RadRichTextBox radRichTextBox = this.Owner as RadRichTextBox;

                    if (radRichTextBox != null && radRichTextBox.Commands.ExitHeaderFooterEditModeCommand.CanExecute(null))
                    {
                        radRichTextBox.Commands.ExitHeaderFooterEditModeCommand.Execute();
                    }
                    else
                    {
                        this.Owner.IsInHeaderFooterEditMode = false;
                    }
                }

                e.Handled = true;
            }

            // The adorner receives this press as LastMouseDownArgs; the left button up handler
            // clears it by passing null.
            this.UpdateImageAdornerLastMouseEventArgs(e);
        }

        /// <summary>
        /// Stores for the owner's header/footer context whether a right click landed in the
        /// header/footer and which of the two.
        /// </summary>
        private void DocumentPagePresenter_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            bool isInHeader;
            bool isHeaderFooter = this.IsClickInsideHeaderOrFooterPresenter(e, out isInHeader);
            this.Owner.HeaderFooterUIContext.SetLastRightClickSource(isHeaderFooter, isInHeader);
        }

        private void DocumentPagePresenter_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.UpdateImageAdornerLastMouseEventArgs(null);
        }

        /// <summary>
        /// Does nothing when the stack has no ProofingErrorsDecoration layer or that layer is of
        /// another type.
        /// </summary>
        internal void UpdateProofingTextDecoration()
        {
            ProofingErrorsDecorationUILayer proofingErrorsDecorationUILayer = this.UILayers.GetLayerByName(DefaultUILayers.ProofingErrorsDecoration) as ProofingErrorsDecorationUILayer;

            if (proofingErrorsDecorationUILayer != null)
            {
                proofingErrorsDecorationUILayer.ForceUpdateUIViewPort();
            }
        }

        /// <summary>
        /// Loaded can fire before any owner or document exists; the caret check needs both.
        /// </summary>
        void DocumentPagePresenter_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.Owner == null || this.Owner.Document == null)
                return;

            this.HideCaretIfNotInCurrentSectionBox();
        }

        /// <summary>
        /// Creates an empty stack first because the builder fills it through this presenter as an
        /// IUILayerContainer.
        /// </summary>
        void InitializeUILayers(UILayersBuilder builder)
        {
            this.UILayers = new Layers.UILayerStack();
            builder.BuildUILayers(this);
        }

        /// <summary>
        /// The caret comes from the owner's factory, and the text input handler is bound to that
        /// caret instance.
        /// </summary>
        internal void InitializeCaret()
        {
            this.caretUI = this.Owner.CaretFactory.CreateCaret();
            this.caretTextInputHandler = new CaretTextInputHandler(this, this.caretUI);
        }

        /// <summary>
        /// Rebuild order: clear the layer children and old adorner, take a new adorner, empty the
        /// canvas, then put the adorner, caret and header/footer UI into their named layers if
        /// those layers exist. For slices, four layers are removed from the stack instead. Because
        /// the stack is built only once, those removals last for the presenter's life.
        /// </summary>
        void SetupUILayers()
        {
            this.ClearLayers();
            this.InitImageAdorner();

            this.pageCanvas.Children.Clear();

            UIElementsLayer adornerLayer = this.UILayers.GetLayerByName(DefaultUILayers.AdornerLayer) as UIElementsLayer;

            if (adornerLayer != null)
            {
                adornerLayer.AddChild(this.imageAdornerUI);
            }

            UIElementsLayer foregroundLayer = this.UILayers.GetLayerByName(DefaultUILayers.ForegroundLayer) as UIElementsLayer;

            if (foregroundLayer != null)
            {
                foregroundLayer.AddChild(this.caretUI);
            }

            Layers.SelectionUILayer selectionLayer = this.UILayers.GetLayerByName(DefaultUILayers.SelectionLayer) as SelectionUILayer;

            if (selectionLayer != null)
            {
                // Selection of inline and floating images is handed to the image adorner, so
                // selected images show resize and rotate handles.
                selectionLayer.RegisterInlineSelectionHandler(typeof(ImageInline), this.imageAdornerUI);
                selectionLayer.RegisterInlineSelectionHandler(typeof(FloatingImageBlock), this.imageAdornerUI);
            }

            // Do not display the Watermark, Header, Footer and Comments layers in the Flow layout.
            if (this.IsSlice == false)
            {
                UIElementsLayer headerFooterLayer = this.UILayers.GetLayerByName(DefaultUILayers.HeaderFooterLayer) as UIElementsLayer;

                if (headerFooterLayer != null)
                {
                    headerFooterLayer.AddChild(this.headerFooterContainer);
                    this.isHeaderFooterContainerAddedToUI = true;
                }

                UIElementsLayer headerFooterOverlayLayer = this.UILayers.GetLayerByName(DefaultUILayers.HeaderFooterOverlayLayer) as UIElementsLayer;

                // The overlay needs the container, so it is added only when the container was
                // attached just above.
                if (headerFooterOverlayLayer != null && this.isHeaderFooterContainerAddedToUI)
                {
                    headerFooterOverlayLayer.AddChild(this.headerFooterEditModeOverlay);
                }
            }
            else
            {
                this.UILayers.Remove(DefaultUILayers.WatermarkLayer);
                this.UILayers.Remove(DefaultUILayers.HeaderFooterLayer);
                this.UILayers.Remove(DefaultUILayers.HeaderFooterOverlayLayer);
                this.UILayers.Remove(DefaultUILayers.CommentsLayer);
            }

            // Canvas children follow the stack's enumeration order, so with equal ZIndex a later
            // layer draws over an earlier one.
            foreach (IUILayer layer in this.UILayers)
            {
                this.pageCanvas.Children.Add(layer.GetLayerUIElement());
            }
        }

        /// <summary>
        /// Releases any previous adorner first, so at most one pooled adorner is held. The new one
        /// starts with its selection hidden.
        /// </summary>
        void InitImageAdorner()
        {
            ClearImageAdorner();

            this.imageAdornerUI = this.Owner.GetUIProviderRegistry().ObjectPool.CreateObject<ImageAdornerUI>();
            this.imageAdornerUI.ImageSelectionAdornerSettings = owner.ImageSelectionAdornerSettings;
            imageAdornerUI.ImageResized += adornerUI_ImageResized;
            imageAdornerUI.ImageRotated += adornerUI_ImageRotated;
            imageAdornerUI.BlockMoved += adornerUI_BlockMoved;
            imageAdornerUI.HideSelection();

        }

        /// <summary>
        /// Handlers are removed before the object goes back to the pool, so a reused adorner no
        /// longer calls into this presenter.
        /// </summary>
        void ClearImageAdorner()
        {
            if (this.imageAdornerUI != null)
            {
                imageAdornerUI.HideSelection();
                imageAdornerUI.ImageResized -= adornerUI_ImageResized;
                imageAdornerUI.ImageRotated -= adornerUI_ImageRotated;
                imageAdornerUI.BlockMoved -= adornerUI_BlockMoved;
                this.Owner.GetUIProviderRegistry().ObjectPool.ReleaseObject(this.imageAdornerUI);
                this.imageAdornerUI = null;
            }
        }

        /// <summary>
        /// Called with the press args on left button down and with null on left button up.
        /// </summary>
        private void UpdateImageAdornerLastMouseEventArgs(MouseButtonEventArgs e)
        {
            if (this.imageAdornerUI != null)
            {
                this.imageAdornerUI.LastMouseDownArgs = e;
            }
        }

        /// <summary>
        /// Runs while the old owner is still assigned, so DoOnDocumentChanging detaches from that
        /// owner's document.
        /// </summary>
        private void OnOwnerChanging()
        {
            if (this.owner == null)
            {
                return;
            }

            this.DoOnDocumentChanging();
        }

        /// <summary>
        /// Only the first non-null owner's UILayersBuilder and CaretFactory are used; later owners
        /// reuse the same layers and caret, but they still get command bindings and document setup.
        /// </summary>
        private void OnOwnerChanged()
        {
            if (this.owner == null)
            {
                return;
            }

            if (!isUIInitialized)
            {
                this.InitializeUILayers(this.owner.UILayersBuilder);
                this.isUIInitialized = true;

                this.InitializeCaret();
            }

            this.SetApplicationCommandBindings();

            this.DoOnDocumentChanged();
        }

        /// <summary>
        /// Only RadRichTextBox owners carry an application command mapping for the caret; other
        /// owners leave the caret's bindings unchanged.
        /// </summary>
        internal void SetApplicationCommandBindings()
        {
            if (this.owner is RadRichTextBox)
            {
                RadRichTextBox radRichTextBox = (RadRichTextBox)this.owner;
                this.caretUI.SetApplicationCommandBindings(radRichTextBox.Commands.ApplicationCommandsMapping);
            }
        }

        /// <summary>
        /// Unsubscribes from whatever document the owner holds now. It has to run before the
        /// owner's document is replaced, or the handlers stay on the old document.
        /// </summary>
        internal void DoOnDocumentChanging()
        {
            this.Owner.Document.Selection.SelectionChanged -= Selection_SelectionChanged;
            this.Owner.Document.PresentationChanged -= this.Document_PresentationChanged;

            this.ClearLayers();
        }

        /// <summary>
        /// Paired with DoOnDocumentChanging. Calling it twice with no teardown between would attach
        /// both handlers twice and rebuild the layers again.
        /// </summary>
        internal void DoOnDocumentChanged()
        {
            this.Owner.Document.PresentationChanged += this.Document_PresentationChanged;
            this.Owner.Document.Selection.SelectionChanged += Selection_SelectionChanged;

            this.SetupUILayers();
            this.InvalidateLayout();

            this.HideCaretIfNotInCurrentSectionBox();
        }

        /// <summary>
        /// Layout boxes may have been rebuilt, so the cached section box is dropped before the
        /// comments layer refreshes and layout is invalidated.
        /// </summary>
        void Document_PresentationChanged(object sender, EventArgs e)
        {
            this.cachedSectionBoxToDisplay = null;

            CommentsUILayer commentsUILayer = this.UILayers.GetLayerByName(DefaultUILayers.CommentsLayer) as CommentsUILayer;

            if (commentsUILayer != null)
            {
                commentsUILayer.DoOnPresentationChanged();
            }

            this.InvalidateLayout();
        }

        /// <summary>
        /// Only arrange is invalidated, so on selection changes just the layers flagged
        /// ShouldUpdateWhenNotInvalidated refresh.
        /// </summary>
        void Selection_SelectionChanged(object sender, EventArgs e)
        {
            this.InvalidateArrange();
        }

        /// <summary>
        /// Image edits are applied through the shared DocumentPresenterBase helpers, which receive
        /// UpdateEditorLayout to relayout this page.
        /// </summary>
        private void adornerUI_ImageResized(object sender, ImageResizedEventArgs e)
        {
            DocumentPresenterBase.ExecuteImageResized(this.Owner, this.UpdateEditorLayout, e);
        }

        private void adornerUI_ImageRotated(object sender, ImageRotatedEventArgs e)
        {
            DocumentPresenterBase.ExecuteImageRotated(this.Owner, this.UpdateEditorLayout, e);
        }

        private void adornerUI_BlockMoved(object sender, BlockMovedEventArgs e)
        {
            DocumentPresenterBase.ExecuteBlockMoved(this.Owner, this.UpdateEditorLayout, e);
        }

        /// <summary>
        /// Compares section boxes by reference; when the caret sits on another page, this page's
        /// caret is hidden.
        /// </summary>
        void HideCaretIfNotInCurrentSectionBox()
        {
            if (this.Owner == null)
                return;

            SectionLayoutBox sectionBox = this.GetSectionLayoutBoxToDisplay();

            if (sectionBox != this.Owner.Document.CaretPosition.GetCurrentSectionBox())
            {
                this.caretUI.Hide();
            }
        }

        /// <summary>
        /// Unlike InvalidateLayout, this also calls UpdateLayout, so the layout pass runs at once
        /// rather than being deferred.
        /// </summary>
        void UpdateEditorLayout()
        {
            this.InvalidateMeasure();
            this.InvalidateArrange();
            this.UpdateLayout();
        }

        void InvalidateLayout()
        {
            this.InvalidateMeasure();
            this.InvalidateArrange();
        }

        /// <summary>
        /// When you call this method the caret gets focus.
        /// </summary>
        public void FocusCaret()
        {
            this.FocusCaret(true);
        }

        internal System.Windows.UIElement GetCaretUI()
        {
            return this.caretUI;
        }

        /// <summary>
        /// Without forceFocus, the caret is focused only when the editor itself is the focused
        /// element in its scope, keyboard focus is not inside the last header/footer change source,
        /// and no note or comment is selected.
        /// </summary>
        internal void FocusCaret(bool forceFocus)
        {
            if (!forceFocus)
            {
                UIElement editor = this.Owner as UIElement;
                if (editor != null
                    && FocusManagerHelper.GetFocusedElement(editor) as DependencyObject == editor)
                {
                    // The editor already has focus, so do not focus the caret if the focused element
                    // belongs to some of it's UI and it is inside originated from it like header/footer UI.
                    if (this.Owner.HeaderFooterUIContext.LastChangeSource == null
                        || !Extensions.IsKeyboardFocusWithin(this.Owner.HeaderFooterUIContext.LastChangeSource))
                    {
                        // focus the caret if the focus is not in the note/comment that is selected as well.
                        if (this.Owner.SelectedNote == null && this.Owner.SelectedComment == null)
                            forceFocus = true;
                    }
                }
            }

            if (forceFocus)
            {
                this.caretUI.Focus();
            }
        }

        /// <summary>
        /// Only shows the caret when the caret's section box is this page's box; otherwise another
        /// page is responsible for it.
        /// </summary>
        internal void ShowCaret()
        {
            SectionLayoutBox sectionBox = this.GetSectionLayoutBoxToDisplay();

            if (sectionBox != this.owner.Document.CaretPosition.GetCurrentSectionBox())
                return;

            this.caretUI.Show();
        }

        internal void HideCaret()
        {
            this.caretUI.Hide();
        }

        /// <summary>
        /// Size, italic slant and color come from the owner's current span style and caret color,
        /// and then the caret is repositioned for the new size.
        /// </summary>
        public void UpdateCaretSize()
        {
            Span spanStyle = this.owner.GetCurrentSpanStyle();
            this.caretUI.SetStyle(spanStyle.CalculateFinalFontSize(), spanStyle.FontStyle == FontStyles.Italic, this.Owner.CaretColor);
            this.UpdateCaretPosition(this.owner.Document.CaretPosition);
        }

        /// <summary>
        /// Works on a copy because MoveToPrevious below moves the position, and the document's
        /// caret position must not change. If the caret is on another page it is hidden and not
        /// moved. On this page it is shown only with an empty selection and a writable editor, but
        /// it is positioned in every case.
        /// </summary>
        void UpdateCaretPosition(DocumentPosition documentPosition)
        {
            DocumentPosition position = new DocumentPosition(documentPosition);

            SectionLayoutBox sectionBox = this.GetSectionLayoutBoxToDisplay();

            if (sectionBox == position.GetCurrentSectionBox())
            {
                if (this.owner.Document.Selection.IsEmpty && !this.owner.IsReadOnly)
                {
                    this.caretUI.Show();
                }
            }
            else
            {
                this.caretUI.Hide();
                return;
            }

            PointF caretPos = position.Location.Round();

            if (this.caretUI.ShouldRepositionCaret)
            {
                // When the caret asks to be repositioned, it is drawn 7 units to the right of the
                // rounded location.
                caretPos.X += 7;
            }

            // At the start of a span, Y is aligned to the baseline of the previous inline box if
            // that box is on the same line, otherwise to the current box's baseline. For example,
            // a top of 100, a baseline offset of 12 and a caret baseline offset of 10 give Y =
            // 102.
            if (position.GetCurrentPositionInSpan() == 0 && position.GetCurrentInlineBox() != null)
            {
                InlineLayoutBox inlineBox = position.GetCurrentInlineBox();

                ParagraphLineInfo currentLineInfo = position.GetCurrentInlineBox().LineInfo;
                position.MoveToPrevious();
                InlineLayoutBox previousInlineBox = position.GetCurrentInlineBox();

                if (currentLineInfo == previousInlineBox.LineInfo)
                {
                    RectangleF prevElementRect = previousInlineBox.ControlBoundingRectangle;
                    caretPos.Y = prevElementRect.Top + previousInlineBox.BaselineOffset - this.caretUI.CaretBaseLineOffset;
                }
                else
                {
                    caretPos.Y = inlineBox.ControlBoundingRectangle.Top + inlineBox.BaselineOffset - this.caretUI.CaretBaseLineOffset;
                }
            }

            this.SetCaretPosition(caretPos);
        }

        /// <summary>
        /// Converts document coordinates to page-local canvas coordinates. For example, a caret at
        /// Y 1250 on a page whose top is 1100 is placed at 150.
        /// </summary>
        void SetCaretPosition(PointF caretPos)
        {
            Canvas.SetLeft(this.caretUI, caretPos.X - this.horizontalScrollOffset);
            Canvas.SetTop(this.caretUI, caretPos.Y - this.verticalScrollOffset);
        }

        /// <summary>
        /// Each measure re-measures and arranges the whole document, finds this page's box, builds
        /// the page rectangle, updates and arranges all layers, and returns the page size as the
        /// desired size.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            this.cachedSectionBoxToDisplay = null;

            // Flow wraps to the available width with unbounded height, while FlowNoWrap and Paged
            // measure against the maximum document size in both directions.
            switch (this.Owner.Document.LayoutMode)
            {
                case DocumentLayoutMode.Flow:
                    this.Owner.Document.Measure(new SizeF((float)availableSize.Width, RadDocument.MAX_DOCUMENT_SIZE.Height));
                    break;
                case DocumentLayoutMode.FlowNoWrap:
                case DocumentLayoutMode.Paged:
                    this.Owner.Document.Measure(RadDocument.MAX_DOCUMENT_SIZE);
                    break;
            }

            // The document is arranged at the origin with its own desired size, so section box
            // rectangles are in document coordinates.
            this.Owner.Document.Arrange(new RectangleF(PointF.Empty, this.Owner.Document.DesiredSize));

            Size desiredSize = new Size();
            {
                Size documentDesiredSize = this.Owner.Document.DesiredSize.ToSize();

                // An infinite available dimension is replaced by the rounded-up document size, so
                // the page rectangle never takes an infinite size.
                if (double.IsPositiveInfinity(availableSize.Height))
                {
                    availableSize.Height = Math.Ceiling(documentDesiredSize.Height);
                }

                if (double.IsPositiveInfinity(availableSize.Width))
                {
                    availableSize.Width = Math.Ceiling(documentDesiredSize.Width);
                }
            }

            this.currentPageBoundingRectangle.Y = 0.0f;
            this.currentPageBoundingRectangle.Width = (float)availableSize.Width;

            // The cache was cleared at the top of this method, so this walks the layout boxes
            // again.
            SectionLayoutBox sectionBox = this.GetSectionLayoutBoxToDisplay();

            this.currentPageBoundingRectangle.Height = (float)availableSize.Height;

            // With a section box, its document top and size replace the available size. Without
            // one, the page keeps the available size at Y 0.
            if (sectionBox != null)
            {
                this.currentPageBoundingRectangle.Y = sectionBox.ControlBoundingRectangle.Top;
                this.currentPageBoundingRectangle.Size = sectionBox.ControlBoundingRectangle.Size;
            }

            // The width is then recalculated from the page width, the comment pane's minimum width
            // and whether comments are shown.
            float pageRectWidth = DocumentPrintLayoutPresenter.CalculatePageRectangleWidth(
                this.Owner.Document,
                sectionBox,
                this.currentPageBoundingRectangle.Width,
                (float)this.Owner.CommentPaneMinWidth,
                this.Owner.ShowComments);

            this.currentPageBoundingRectangle.Width = pageRectWidth;

            // The viewport is moved into document coordinates and clipped to the page. For
            // example, a viewport (0,0,800,600) on a page at Y 1100 with size 816x1056 becomes
            // (0,1100,800,600).
            RectangleF viewPortRect = this.ViewportRectangle;
            viewPortRect.Offset(this.currentPageBoundingRectangle.Location);
            viewPortRect = RectangleF.Intersect(viewPortRect, this.currentPageBoundingRectangle);

            this.UpdateUILayersViewPortSize(viewPortRect);

            this.ArrangeUILayers();

            desiredSize = this.currentPageBoundingRectangle.Size.ToSize();

            base.MeasureOverride(desiredSize);

            return desiredSize;
        }

        /// <summary>
        /// Reuses the page rectangle from the last measure, and only the layers flagged
        /// ShouldUpdateWhenNotInvalidated are updated and arranged.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            RectangleF viewPortRect = this.ViewportRectangle;
            viewPortRect.Offset(this.currentPageBoundingRectangle.Location);
            viewPortRect = RectangleF.Intersect(viewPortRect, this.currentPageBoundingRectangle);

            this.UpdateUILayersViewPortSizeOnArrange(viewPortRect);

            this.ArrangeUILayersWhenNotInvalidated();

            Size renderedSize = base.ArrangeOverride(finalSize);
            return renderedSize;
        }

        /// <summary>
        /// Walks siblings from First. Index 0 or a negative index returns First, and an index past
        /// the end returns null. For example, index 2 takes two GetNextSibling steps.
        /// </summary>
        LayoutBox GetElementAtIndex(LayoutElementCollection elementCollection, int index)
        {
            LayoutBox element = elementCollection.First;

            for (int i = 0; i < index; i++)
            {
                element = DocumentStructureCollection.GetNextSibling(element);

                if (element == null)
                    return null;
            }

            return element;
        }

        /// <summary>
        /// Returns the cached box while it has not been removed; otherwise it walks to
        /// SectionBoxIndex. A box at that index that is not a SectionLayoutBox caches and returns
        /// null.
        /// </summary>
        SectionLayoutBox GetSectionLayoutBoxToDisplay()
        {
            if (this.cachedSectionBoxToDisplay != null && !this.cachedSectionBoxToDisplay.IsRemoved)
            {
                return this.cachedSectionBoxToDisplay;
            }

            if (this.owner.Document.DocumentLayoutBox.ChildLayoutBoxes.First != null)
            {
                LayoutBox sectionBox = this.GetElementAtIndex(this.owner.Document.DocumentLayoutBox.ChildLayoutBoxes, this.SectionBoxIndex);
                this.cachedSectionBoxToDisplay = sectionBox as SectionLayoutBox;
            }

            return this.cachedSectionBoxToDisplay;
        }

        /// <summary>
        /// Sets the vertical offset to the page top, then updates the header/footer UI before any
        /// layer, since layers may depend on it. Every layer gets the same update context. Layers
        /// with ShouldClip are clipped to the section size at the local origin.
        /// </summary>
        void UpdateUILayersViewPortSize(RectangleF viewPort)
        {
            SectionLayoutBox sectionBox = this.GetSectionLayoutBoxToDisplay();

            if (sectionBox != null)
            {
                this.verticalScrollOffset = sectionBox.ControlBoundingRectangle.Top;
            }

            this.UpdateHeaderFooterUI(sectionBox);

            PointF viewPortOffset = new PointF((float)this.horizontalScrollOffset, (float)this.verticalScrollOffset);

            UILayerUpdateContext updateContext = new UILayerUpdateContext(viewPortOffset, viewPort, this, sectionBox);

            foreach (IUILayer layer in this.UILayers)
            {
                layer.UpdateViewPort(updateContext);
            }

            if (sectionBox != null)
            {
                Rect clipRect = new Rect(new Point(), sectionBox.ControlBoundingRectangle.Size.ToSize());

                foreach (IUILayer layer in this.UILayers.Where(l => l.ShouldClip))
                {
                    layer.GetLayerUIElement().Clip = new RectangleGeometry() { Rect = clipRect };
                }
            }
        }

        /// <summary>
        /// The arrange-time variant updates only the flagged layers and leaves header/footer UI and
        /// clipping unchanged.
        /// </summary>
        void UpdateUILayersViewPortSizeOnArrange(RectangleF viewPort)
        {
            SectionLayoutBox sectionBox = this.GetSectionLayoutBoxToDisplay();

            if (sectionBox != null)
            {
                this.verticalScrollOffset = sectionBox.ControlBoundingRectangle.Top;
            }

            PointF viewPortOffset = new PointF((float)this.horizontalScrollOffset, (float)this.verticalScrollOffset);

            UILayerUpdateContext updateContext = new UILayerUpdateContext(viewPortOffset, viewPort, this, sectionBox);

            foreach (IUILayer layer in this.UILayers.Where(l => l.ShouldUpdateWhenNotInvalidated))
            {
                layer.UpdateViewPort(updateContext);
            }
        }

        /// <summary>
        /// Returns early when there is no section box, because the margins below need a section
        /// box.
        /// </summary>
        void UpdateHeaderFooterUI(SectionLayoutBox sectionBox)
        {
            if (!this.isHeaderFooterContainerAddedToUI || sectionBox == null)
            {
                return;
            }

            // The container is updated on every measure, even outside edit mode.
            this.headerFooterContainer.UpdateUI(sectionBox, true);

            float topMargin = sectionBox.CalculateFinalTopPageMargin();
            float bottomMargin = sectionBox.CalculateFinalBottomPageMargin();

            if (this.Owner.IsInHeaderFooterEditMode)
            {
                // The overlay covers the body between the margins: page height minus top and
                // bottom margins, with a minimum of 1. For example, 1056 - (96 + 96) = 864, and
                // margins larger than the page give 1.
                this.headerFooterEditModeOverlay.Width = this.currentPageBoundingRectangle.Width;
                this.headerFooterEditModeOverlay.Height = Math.Max(1, sectionBox.AssociatedSection.ActualPageSize.Height - (topMargin + bottomMargin));

                this.UpdateHeaderFooterOverlay(sectionBox);

                Canvas.SetTop(this.headerFooterEditModeOverlay, topMargin);
                this.headerFooterEditModeOverlay.Visibility = Visibility.Visible;

                // Once the page where the double click happened shows the overlay, that source is
                // cleared from the context.
                if (this.Owner.HeaderFooterUIContext.LastDoubleClickSource == this)
                {
                    this.Owner.HeaderFooterUIContext.ResetDoubleClickSource();
                }
            }
            else
            {
                this.headerFooterEditModeOverlay.Visibility = Visibility.Collapsed;
                // Leaving edit mode clears LastChangeSource, which FocusCaret reads when deciding
                // whether to take focus.
                this.Owner.HeaderFooterUIContext.LastChangeSource = null;
            }
        }

        /// <summary>
        /// Labels are chosen by the page's header/footer type. Default pages use odd-page labels
        /// when even and odd differ. The section number is appended only when the document has more
        /// than one section. A type outside the three handled cases leaves both labels null.
        /// </summary>
        void UpdateHeaderFooterOverlay(SectionLayoutBox sectionLayoutBox)
        {
            HeaderFooterType headerFooterType = sectionLayoutBox.GetHeaderFooterType();

            string headerText = null;
            string footerText = null;

            string commonHeaderText = null;
            string commonFooterText = null;

            switch (headerFooterType)
            {
                case HeaderFooterType.First:
                    commonHeaderText = LocalizationManager.GetString("Documents_HeadersFooters_FirstPageHeaderLabel");
                    commonFooterText = LocalizationManager.GetString("Documents_HeadersFooters_FirstPageFooterLabel");
                    break;
                case HeaderFooterType.Even:
                    commonHeaderText = LocalizationManager.GetString("Documents_HeadersFooters_EvenPageHeaderLabel");
                    commonFooterText = LocalizationManager.GetString("Documents_HeadersFooters_EvenPageFooterLabel");
                    break;
                case HeaderFooterType.Default:
                    if (this.Owner.Document.HasDifferentEvenAndOddHeadersFooters)
                    {
                        commonHeaderText = LocalizationManager.GetString("Documents_HeadersFooters_OddPageHeaderLabel");
                        commonFooterText = LocalizationManager.GetString("Documents_HeadersFooters_OddPageFooterLabel");
                    }
                    else
                    {
                        commonFooterText = LocalizationManager.GetString("Documents_HeadersFooters_DefaultFooterLabel");
                        commonHeaderText = LocalizationManager.GetString("Documents_HeadersFooters_DefaultHeaderLabel");
                    }
                    break;
            }

            Section section = sectionLayoutBox.AssociatedSection;
            SectionCollection sections = sectionLayoutBox.GetRootDocument().Sections;
            // First and Last differ only when there is more than one section.
            bool isMultiSectionDocument = sections.First != sections.Last;
            if (isMultiSectionDocument)
            {
                string sectionNumberText = string.Format(LocalizationManager.GetString("Documents_HeadersFooter_SectionNumber"), section.Number);

                headerText = string.Format("{0} {1}", commonHeaderText, sectionNumberText);
                footerText = string.Format("{0} {1}", commonFooterText, sectionNumberText);
            }
            else
            {
                headerText = commonHeaderText;
                footerText = commonFooterText;
            }
            this.headerFooterEditModeOverlay.HeaderText = headerText;
            this.headerFooterEditModeOverlay.FooterText = footerText;

            // The first section (ChildIndex 0) has nothing to link to, so both flags are false for
            // it whatever the section reports.
            this.headerFooterEditModeOverlay.IsHeaderLinkedToPrevious = section.ChildIndex > 0 && section.IsHeaderLinkedToPrevious(headerFooterType);
            this.headerFooterEditModeOverlay.IsFooterLinkedToPrevious = section.ChildIndex > 0 && section.IsFooterLinkedToPrevious(headerFooterType);
        }

        /// <summary>
        /// Used by measure, where every layer is arranged after its viewport update.
        /// </summary>
        void ArrangeUILayers()
        {
            foreach (IUILayer layer in this.UILayers)
            {
                layer.ArrangeChildren();
            }
        }

        /// <summary>
        /// Arrange-only counterpart, matching the subset updated in
        /// UpdateUILayersViewPortSizeOnArrange.
        /// </summary>
        void ArrangeUILayersWhenNotInvalidated()
        {
            foreach (IUILayer layer in this.UILayers.Where(l => l.ShouldUpdateWhenNotInvalidated))
            {
                layer.ArrangeChildren();
            }
        }

        /// <summary>
        /// The handler is only stored; nothing shown here calls it.
        /// </summary>
        public void SetMouseSelectionHandler(MouseSelectionHandler mouseSelectionHandler)
        {
            this.mouseSelectionHandler = mouseSelectionHandler;
        }

        public void SetKeyboardSelectionHandler(KeyboardSelectionHandler keyboardSelectionHandler)
        {
            this.keyboardSelectionHandler = keyboardSelectionHandler;
        }

        /// <summary>
        /// Checks if the Caret is currently focused
        /// </summary>
        /// <returns></returns>
        internal bool CaretIsFocused()
        {
            // Compares the focused element found from this presenter with the caret by reference.
            return TelerikHelper.GetFocusedElement(this) == this.caretUI;
        }

        internal void SetCaretBlinking(bool isBlinking)
        {
            this.caretUI.IsBlinking = isBlinking;
        }

        /// <summary>
        /// Runs the same teardown as an owner change, detaching from the document and clearing
        /// layers without subscribing again.
        /// </summary>
        internal void CleanUI()
        {
            this.DoOnDocumentChanging();
        }

        /// <summary>
        /// Besides emptying every layer, this cleans up the header/footer container and returns the
        /// image adorner to the pool.
        /// </summary>
        internal void ClearLayers()
        {
            foreach (IUILayer layer in this.UILayers)
            {
                layer.ClearChildren();
            }

            this.headerFooterContainer.CleanUp();

            this.ClearImageAdorner();
        }

        /// <summary>
        /// The header/footer presenters, comments, endnotes and footnotes layers are refreshed only
        /// when the header/footer container is attached, so slice pages only invalidate their own
        /// measure.
        /// </summary>
        internal void InvalidatePresenterMeasure()
        {
            this.InvalidateMeasure();

            if (this.isHeaderFooterContainerAddedToUI)
            {
                this.headerFooterContainer.HeaderPresenter.InvalidatePresenterMeasure();
                this.headerFooterContainer.FooterPresenter.InvalidatePresenterMeasure();

                CommentsUILayer commentsUILayer = this.UILayers.GetLayerByName(DefaultUILayers.CommentsLayer) as CommentsUILayer;

                if (commentsUILayer != null)
                {
                    commentsUILayer.DoOnPresentationChanged();
                }

                var endnotesUILayer = this.UILayers.GetLayerByName(DefaultUILayers.EndnotesLayer) as EndnotesUILayer;

                if (endnotesUILayer != null)
                {
                    endnotesUILayer.DoOnPresentationChanged();
                }

                var footnotesUILayer = this.UILayers.GetLayerByName(DefaultUILayers.FootnotesLayer) as FootnotesUILayer;

                if (footnotesUILayer!=null)
                {
                    footnotesUILayer.DoOnPresentationChanged();
                }
            }
        }

        /// <summary>
        /// Mirrors InvalidatePresenterMeasure for arrange, covering only the header and footer
        /// presenters.
        /// </summary>
        internal void InvalidatePresenterArrange()
        {
            this.InvalidateArrange();
            if (this.isHeaderFooterContainerAddedToUI)
            {
                this.headerFooterContainer.HeaderPresenter.InvalidatePresenterArrange();
                this.headerFooterContainer.FooterPresenter.InvalidatePresenterArrange();
            }
        }

        public bool IsLayerSupported(IUILayer layer)
        {
            // DocumentPagePresenter supports any UI layer.
            return true;
        }
    }
}
