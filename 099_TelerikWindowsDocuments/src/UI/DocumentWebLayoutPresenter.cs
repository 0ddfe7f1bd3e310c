/*
 * Shows a shared document as one continuous, unpaged surface on a canvas that is scaled by
 * ScaleFactor. The first time an owner is assigned, it builds its UI layer stack and caret once.
 * On each document change it detaches from the old document, clears the canvas, subscribes to the
 * new document's caret, selection and presentation events, and puts every layer's element back on
 * the canvas. MeasureOverride measures and arranges the document, clamps the scroll offsets, feeds
 * the viewport to the layers and updates the scroll bars. ArrangeOverride records the scaled
 * extent, clips the canvas and places the caret. View and document points convert through the
 * scale and the scroll offsets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model.Notes;
using Telerik.Windows.Documents.UI.Layers;
using Telerik.Windows.Documents.RichTextBoxCommands;
using Telerik.Windows.Documents.UI.Adorner;
using Telerik.Windows.Documents.UI.Layers.TextDecorationLayers;

namespace Telerik.Windows.Documents.UI
{
    /// <summary>
    /// Represents a visual element that shares a <see cref="RadDocument"/> instance with other <see cref="DocumentWebLayoutPresenter"/> elements.
    /// </summary>
    public class DocumentWebLayoutPresenter : DocumentPresenterBase, IUILayerContainer, ISupportApplicationCommands
    {
        /// <summary>
        /// Part name that OnApplyTemplate looks up in the control template to find the drop
        /// position marker.
        /// </summary>
        private static readonly string DropPositionMarkerName;
        /// <summary>
        /// Names of layers this presenter rejects in IsLayerSupportedInternal, whatever the owner
        /// allows; filled once in the static constructor.
        /// </summary>
        private static readonly List<string> UnsupportedLayers;

        /// <summary>
        /// Caret created by the owner's caret factory on the first owner change. It is also the
        /// focus target, so IsFocusable, IsFocused and FocusCaret read it, and it is null until an
        /// owner has been assigned.
        /// </summary>
        private Caret caretUI;
        /// <summary>
        /// Created in the constructor, so it outlives layer rebuilds. SetupUILayers adds it to the
        /// adorner layer again each time, and ClearPresenterUI hides its selection.
        /// </summary>
        private ImageAdornerUI imageAdornerUI;
        /// <summary>
        /// The control's whole content. Each layer's UI element is a child, and its render
        /// transform applies the scale factor, so children work in document units.
        /// </summary>
        private Canvas editorCanvas;
        private DropPositionMarker dropPositionMarker;
        /// <summary>
        /// Document extent plus comments pane width, scaled and rounded up. Recomputed in every
        /// ArrangeOverride and returned by ScrollableWidth and ScrollableHeight.
        /// </summary>
        private Size presenterDesiredSize;
        private CaretTextInputHandler caretTextInputHandler;
        /// <summary>
        /// Set after the first OnOwnerChanged has built layers and caret, so later owner changes
        /// reuse them instead of building new ones.
        /// </summary>
        private bool isUIInitialized;

        internal virtual void SetDefaultStyleKey()
        {
            // Resolves the default style key for this type under the theme set on this instance.
            var styleManager = StyleManager.GetTheme(this);
            this.DefaultStyleKey = ThemeResourceKey.GetDefaultStyleKey(styleManager, typeof(DocumentWebLayoutPresenter));
        }

        /// <summary>
        /// Invoked when initialization of this visual element is completed.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Once base initialization is done, the default style key is applied again through
            // StyleManager, so the theme of this instance selects the style.
            StyleManager.SetDefaultStyleKey(this, typeof(DocumentWebLayoutPresenter));
        }

        static DocumentWebLayoutPresenter()
        {
            // Runs once before the type is first used, fixing the template part name and the
            // rejected layer list.
            DropPositionMarkerName = "DropPositionMarker";
            UnsupportedLayers = new List<string>()
            {
                DefaultUILayers.HeaderFooterLayer,
                DefaultUILayers.HeaderFooterOverlayLayer,
                DefaultUILayers.FootnotesLayer,
                DefaultUILayers.WatermarkLayer,
            };

            // Points DefaultStyleKey metadata at this type, so a plain implicit style for the type
            // applies when no theme overrides it.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DocumentWebLayoutPresenter), new FrameworkPropertyMetadata(typeof(DocumentWebLayoutPresenter)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentWebLayoutPresenter"/> class.
        /// </summary>
        public DocumentWebLayoutPresenter()
        {
            this.editorCanvas = new Canvas();
            // The automation id lets UI automation locate the editor canvas.
            AutomationProperties.SetAutomationId(this.editorCanvas, "EditorCanvas");
            this.Content = this.editorCanvas;

            this.imageAdornerUI = new ImageAdornerUI();
            // Resize, rotate and move gestures on the adorner are routed to the shared Execute
            // helpers, each with a callback that re-runs layout synchronously.
            this.imageAdornerUI.ImageResized += this.adornerUI_ImageResized;
            this.imageAdornerUI.ImageRotated += this.adornerUI_ImageRotated;
            this.imageAdornerUI.BlockMoved += this.adornerUI_BlockMoved;

            // Mouse down stores its arguments on the adorner and mouse up clears them, so the
            // adorner holds a press only while the left button is down.
            this.MouseLeftButtonDown += this.DocumentWebLayoutPresenter_MouseLeftButtonDown;
            this.MouseLeftButtonUp += this.DocumentWebLayoutPresenter_MouseLeftButtonUp; ;
            this.HorizontalAlignment = HorizontalAlignment.Stretch;
            this.VerticalAlignment = VerticalAlignment.Stretch;
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            this.VerticalContentAlignment = VerticalAlignment.Stretch;

            this.editorCanvas.HorizontalAlignment = HorizontalAlignment.Stretch;
            this.editorCanvas.VerticalAlignment = VerticalAlignment.Stretch;

            // Per-presenter table adorner state, set once here and read-only outside the class.
            this.TableAdornerInfo = new TableAdornerInfo();

            this.Cursor = Cursors.IBeam;
        }

        /// <summary>
        /// Gets the height of the document area.
        /// </summary>
        public override double ScrollableHeight
        {
            get
            {
                // Zero until the first ArrangeOverride; afterwards it is the scaled extent,
                // including the comments pane when comments are shown.
                return this.presenterDesiredSize.Height;
            }
        }

        /// <summary>
        /// Gets the width of the document area.
        /// </summary>
        public override double ScrollableWidth
        {
            get
            {
                return this.presenterDesiredSize.Width;
            }
        }

        /// <summary>
        /// Exposes the owner to layers and builders through the container interface.
        /// </summary>
        IDocumentEditorPresenterContainer IUILayerContainer.Owner
        {
            get
            {
                return this.Owner;
            }
        }

        /// <summary>
        /// Gets， sets a value indicating the ability of the DocumentWebLayoutPresenter to receive focus.
        /// True if this control can receive focus; otherwise, false.
        /// </summary>
        public override bool IsFocusable
        {
            get
            {
                // Focusability lives on the caret because it is the element that takes focus. It
                // needs caretUI, so an owner must have been assigned first.
                return this.caretUI.IsTabStop;
            }
            set
            {
                this.caretUI.IsTabStop = value;
            }
        }

        /// <summary>
        /// Gets the UI layers.
        /// </summary>
        public UILayerStack UILayers { get; private set; }

        /// <summary>
        /// Created in the constructor and kept for the presenter's lifetime.
        /// </summary>
        internal TableAdornerInfo TableAdornerInfo { get; private set; }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Null when the template has no part with that name; GetDropPositionMarker then
            // returns null.
            this.dropPositionMarker = this.GetTemplateChild(DropPositionMarkerName) as DropPositionMarker;
        }

        private void Selection_SelectionChanged(object sender, EventArgs e)
        {
            // Selection changes leave the document size as it is, so only an arrange is requested.
            // ArrangeOverride then refreshes the always-updating layers and repositions the caret.
            this.InvalidateArrange();
        }

        private void CarretPosition_LocationChanged(object sender, EventArgs e)
        {
            // Routed through DoOnCaretLocationChanged, which skips work during drags and while the
            // canvas has no height.
            this.DoOnCaretLocationChanged();
        }

        /// <summary>
        /// Executes PageDown command
        /// </summary>
        public override void HandlePageDown()
        {
            // Page height in document units is the canvas height divided by the vertical scale; a
            // 600 px canvas at scale 1.5 gives 400. The caret moves down by that amount. The
            // scroll target is caret Y + 400 − caret height, so UpdateVerticalScroll lines the
            // target's bottom up with the view bottom. That puts the caret at the top: caret Y
            // 1000, caret height 20 gives a target of 1380 and an offset of 1380 − 400 + 20 =
            // 1000.
            float offset = (float)(this.editorCanvas.ActualHeight / this.ScaleFactor.Height);
            this.CaretPosition.MoveVertically(offset);
            PointF position = this.CaretPosition.Location;
            position.Y += offset - this.caretUI.CaretHeight;
            this.UpdateVerticalScroll(position);
        }

        /// <summary>
        /// Executes PageUp command
        /// </summary>
        public override void HandlePageUp()
        {
            // Same page height, moving up. The target is caret Y − (page − caret height). If it
            // lies above the view, the offset becomes that target, floored at 0, which leaves the
            // caret's bottom at the view bottom. Caret Y 1000, page 400, height 20: target 620,
            // caret drawn at 380–400 in the view.
            float offset = (float)(this.editorCanvas.ActualHeight / this.ScaleFactor.Height);
            this.CaretPosition.MoveVertically(-offset);
            PointF position = this.CaretPosition.Location;
            position.Y -= offset - this.caretUI.CaretHeight;
            this.UpdateVerticalScroll(position);
        }

        private void adornerUI_ImageResized(object sender, ImageResizedEventArgs e)
        {
            // The shared helper applies the resize to the owner and calls back here for an
            // immediate layout update; the rotate and move handlers below follow the same pattern.
            ExecuteImageResized(this.Owner, () => this.UpdateEditorLayout(), e);
        }

        private void adornerUI_ImageRotated(object sender, ImageRotatedEventArgs e)
        {
            ExecuteImageRotated(this.Owner, () => this.UpdateEditorLayout(), e);
        }

        private void adornerUI_BlockMoved(object sender, BlockMovedEventArgs e)
        {
            ExecuteBlockMoved(this.Owner, () => this.UpdateEditorLayout(), e);
        }

        private void DocumentWebLayoutPresenter_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.imageAdornerUI.LastMouseDownArgs = e;
        }

        private void DocumentWebLayoutPresenter_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.imageAdornerUI.LastMouseDownArgs = null;
        }

        private void SetApplicationCommandBindingsInternal(Dictionary<RoutedUICommand, RichTextBoxCommandBase> commandsMapping)
        {
            // Command bindings are installed on the caret, the element that holds keyboard focus
            // in this presenter.
            this.caretUI.SetApplicationCommandBindings(commandsMapping);
        }

        void ISupportApplicationCommands.SetApplicationCommandBindings(Dictionary<RoutedUICommand, RichTextBoxCommandBase> commandsMapping)
        {
            this.SetApplicationCommandBindingsInternal(commandsMapping);
        }

        /// <summary>
        /// Forces updating the text proofing decorations.
        /// </summary>
        public override void UpdateProofingTextDecoration()
        {
            // Acts only when a layer with the proofing name exists and has the proofing type;
            // otherwise nothing is refreshed.
            var proofingLayer = this.UILayers.GetLayerByName(DefaultUILayers.ProofingErrorsDecoration) as ProofingErrorsDecorationUILayer;
            if (proofingLayer != null)
            {
                proofingLayer.ForceUpdateUIViewPort();
            }
        }

        private void InitializeUILayers(UILayersBuilder builder)
        {
            // A fresh stack replaces any previous one. The builder receives this presenter, which
            // as IUILayerContainer exposes the owner and IsLayerSupported.
            this.UILayers = new UILayerStack();
            builder.BuildUILayers(this);
        }

        private void InitializeCaret()
        {
            // Needs a non-null Owner. The text input handler ties keyboard text entry on this
            // caret to this presenter.
            this.caretUI = this.Owner.CaretFactory.CreateCaret();
            this.caretTextInputHandler = new CaretTextInputHandler(this, this.caretUI);
        }

        /// <summary>
        /// Determines if a UI layer shall be used in this UI presenter.
        /// </summary>
        public bool IsLayerSupported(IUILayer layer)
        {
            // A layer must pass the local list and, when the owner's UI element is itself a layer
            // container, that container's check as well. A watermark layer is therefore rejected
            // even if the owner accepts it, and a layer the owner rejects is rejected here too.
            // Without an owner container, only the local list decides.
            if (this.Owner != null)
            {
                var owner = this.Owner.OwnerUIElement as IUILayerContainer;
                if (owner != null)
                {
                    return DocumentWebLayoutPresenter.IsLayerSupportedInternal(layer) && owner.IsLayerSupported(layer);
                }
            }

            return DocumentWebLayoutPresenter.IsLayerSupportedInternal(layer);
        }

        private static bool IsLayerSupportedInternal(IUILayer layer)
        {
            return !DocumentWebLayoutPresenter.UnsupportedLayers.Contains(layer.Name);
        }

        private void SetupUILayers()
        {
            // Starts from empty layers and an empty canvas, so repeated setup does not try to
            // parent the same elements twice, which WPF would refuse.
            this.ClearPresenterUI();

            var adornerLayer = this.UILayers.GetLayerByName(DefaultUILayers.AdornerLayer) as UIElementsLayer;
            if (adornerLayer != null)
            {
                // Each target layer is looked up by name and cast. If it is missing or of another
                // type, that element is simply not placed.
                adornerLayer.AddChild(this.imageAdornerUI);
            }

            var selectionLayer = this.UILayers.GetLayerByName(DefaultUILayers.SelectionLayer) as SelectionUILayer;
            if (selectionLayer != null)
            {
                // Selections of image inlines and floating image blocks are handed to the image
                // adorner as their selection handler.
                selectionLayer.RegisterInlineSelectionHandler(typeof(ImageInline), this.imageAdornerUI);
                selectionLayer.RegisterInlineSelectionHandler(typeof(FloatingImageBlock), this.imageAdornerUI);
            }

            var foregroundLayer = this.UILayers.GetLayerByName(DefaultUILayers.ForegroundLayer) as UIElementsLayer;
            if (foregroundLayer != null)
            {
                // The caret lives in the foreground layer, so it moves with that layer's
                // arrangement.
                foregroundLayer.AddChild(this.caretUI);
            }

            // Layer elements are added in stack order. On a canvas with equal ZIndex, later
            // children draw above earlier ones, so the stack order is the drawing order.
            foreach (IUILayer layer in this.UILayers)
            {
                this.editorCanvas.Children.Add(layer.GetLayerUIElement());
            }

            // Focus is queued on the dispatcher so it runs after the current work. Passing false
            // moves focus to the caret only when this presenter already holds it (see FocusCaret).
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.FocusCaret(false);
            }));
        }

        private void ClearPresenterUI()
        {
            // Undoes SetupUILayers: hides the adorner selection, empties every layer and then
            // removes all layer elements from the canvas.
            this.imageAdornerUI.HideSelection();

            foreach (IUILayer layer in this.UILayers)
            {
                layer.ClearChildren();
            }

            this.editorCanvas.Children.Clear();
        }

        private SectionLayoutBox GetSectionLayoutBoxToDisplay()
        {
            // Only the first section layout box is shown in this layout. The result is null with
            // no document or when no section box exists yet.
            if (this.Owner.Document != null && this.Owner.Document.DocumentLayoutBox.ChildLayoutBoxes.First != null)
            {
                return this.Owner.Document.DocumentLayoutBox.ChildLayoutBoxes.First as SectionLayoutBox;
            }

            return null;
        }

        private void UpdateUILayersViewPortSize(RectangleF viewPort)
        {
            // Measure-time context covering the viewport, this presenter and the first section.
            // The flag tells layers to filter floating blocks by the viewport.
            UILayerUpdateContext updateContext = new UILayerUpdateContext(null, viewPort, this, this.GetSectionLayoutBoxToDisplay());
            updateContext.FilterFloatingBlocksWithViewPort = true;

            // UILayers is null until the first owner change builds it, so the loop is guarded.
            if (this.UILayers != null)
            {
                foreach (IUILayer layer in this.UILayers)
                {
                    layer.UpdateViewPort(updateContext);
                }
            }
        }

        private void UpdateUILayersViewPortSizeOnArrange(RectangleF viewPort)
        {
            // Arrange-time variant: only layers flagged ShouldUpdateWhenNotInvalidated refresh,
            // and the rest keep the state from the last measure. There is no null guard, so layers
            // must already exist.
            UILayerUpdateContext updateContext = new UILayerUpdateContext(null, viewPort, this, this.GetSectionLayoutBoxToDisplay());
            updateContext.FilterFloatingBlocksWithViewPort = true;
            foreach (IUILayer layer in this.UILayers.Where(l => l.ShouldUpdateWhenNotInvalidated))
            {
                layer.UpdateViewPort(updateContext);
            }
        }

        private void ArrangeUILayers()
        {
            if (this.UILayers != null)
            {
                foreach (IUILayer layer in this.UILayers)
                {
                    // Every layer positions its children after the viewport update in
                    // MeasureOverride.
                    layer.ArrangeChildren();
                }
            }
        }

        private void ArrangeUILayersWhenNotInvalidated()
        {
            // Arrange-only counterpart that arranges just the layers marked to update without
            // invalidation.
            foreach (IUILayer layer in this.UILayers.Where(l => l.ShouldUpdateWhenNotInvalidated))
            {
                layer.ArrangeChildren();
            }
        }

        /// <summary>
        /// Occurs when the <see cref="RadDocumentEditor"/> is changed
        /// </summary>
        protected override void OnOwnerChanged()
        {
            // The first call needs a non-null Owner, since its builder and caret factory create
            // the layers and caret. Later owners reuse both.
            if (!this.isUIInitialized)
            {
                this.InitializeUILayers(this.Owner.UILayersBuilder);
                this.InitializeCaret();
                this.isUIInitialized = true;
            }

            if (this.imageAdornerUI != null && this.Owner != null)
            {
                // Adorner settings are copied from each new owner.
                this.imageAdornerUI.ImageSelectionAdornerSettings = this.Owner.ImageSelectionAdornerSettings;
            }

            // Base processing runs only after the caret and layers exist.
            base.OnOwnerChanged();

            if (this.Owner != null)
            {
                // Rebinds application commands to the new owner's mapping on the caret.
                this.SetApplicationCommandBindingsInternal(this.Owner.Commands.ApplicationCommandsMapping);
            }
        }

        /// <summary>
        /// Occurs when the <see cref="RadDocument"/> is changing
        /// </summary>
        public override void DoOnDocumentChanging()
        {
            base.DoOnDocumentChanging();

            // The outgoing document's handlers are detached before it is replaced, so its events
            // no longer reach this presenter. The canvas is then emptied.
            if (this.Owner.Document != null)
            {
                this.Owner.Document.CaretPosition.LocationChanged -= this.CarretPosition_LocationChanged;
                this.Owner.Document.Selection.SelectionChanged -= this.Selection_SelectionChanged;
                this.Owner.Document.PresentationChanged -= this.Document_PresentationChanged;
            }
            this.ClearPresenterUI();
        }

        /// <summary>
        /// Occurs when the <see cref="RadDocument"/> is changed
        /// </summary>
        public override void DoOnDocumentChanged()
        {
            base.DoOnDocumentChanged();

            // Assumes the owner now has a document. Handlers are attached before the layers are
            // set up and laid out synchronously.
            this.Owner.Document.CaretPosition.LocationChanged += this.CarretPosition_LocationChanged;
            this.Owner.Document.Selection.SelectionChanged += this.Selection_SelectionChanged;
            this.Owner.Document.PresentationChanged += this.Document_PresentationChanged;
            this.SetupUILayers();
            this.UpdateEditorLayout();

            // Runs later on the dispatcher. By then the owner or document may be gone, so both are
            // checked again before focusing, starting the blink and scrolling to the caret.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (this.Owner != null && this.Owner.Document != null)
                {
                    this.FocusCaret(false);
                    this.SetCaretBlinking(true);
                    this.DoOnCaretLocationChanged();
                }
            }));
        }

        private void Document_PresentationChanged(object sender, EventArgs e)
        {
            // The comments layer is told about the change first, then measure and arrange are
            // invalidated.
            var commentsLayer = this.UILayers.GetLayerByName(DefaultUILayers.CommentsLayer) as CommentsUILayer;
            if (commentsLayer != null)
            {
                commentsLayer.DoOnPresentationChanged();
            }

            this.InvalidateLayout();
        }

        private void DoOnCaretLocationChanged()
        {
            // Ignored while a mouse-drag selection is in progress; no scrolling, style update or
            // focus happens during the drag.
            if (this.MouseSelectionHandler.IsDragging)
            {
                return;
            }

            // Prevent invalidating the layout when there is no actual size i.e Visibility=Hidden
            if (this.editorCanvas.ActualHeight == 0d)
            {
                return;
            }

            // A selected note takes priority: the view scrolls to the note instead of the caret.
            if (this.Owner.SelectedNote != null)
            {
                this.ScrollToNote(this.Owner.SelectedNote);
            }
            else
            {
                this.UpdateScrollOffsetFromDocumentPosition(this.CaretPosition);
            }

            // After scrolling, current styles are refreshed from the caret, focus is offered
            // without forcing, and the caret is resized and repositioned.
            this.Owner.UpdateCurrentStyles();
            this.FocusCaret(false);
            this.UpdateCaretSize();
        }

        /// <summary>
        /// Updates the scroll offset from document position.
        /// </summary>
        /// <param name="position">The position.</param>
        public override void UpdateScrollOffsetFromDocumentPosition(DocumentPosition position)
        {
            // Falls back to a line height of 16 when the position has no inline box on a line.
            // Otherwise it uses the line's height and shifts Y by the inline's baseline offset
            // minus the line's. An inline baseline of 12 on a line with baseline 15 moves Y by −3.
            Point locationInView = position.Location.ToPoint();
            float lineHeight = 16;
            InlineLayoutBox inline = position.GetCurrentInlineBox();
            if (inline != null && inline.LineInfo != null)
            {
                lineHeight = inline.LineInfo.Height;
                locationInView.Y += inline.BaselineOffset - inline.LineInfo.BaselineOffset;
            }

            this.ScrollToPointInView(locationInView, lineHeight);
        }

        private void ScrollToPointInView(Point positionInView, float lineHeight)
        {
            // Viewport in document units: the scroll offsets and the control size divided by the
            // scale.
            Rect viewPort = new Rect(this.HorizontalScrollOffset, this.VerticalScrollOffset, this.ActualWidth / this.ScaleFactor.Width, this.ActualHeight / this.ScaleFactor.Height);
            Point lowerPosition = new Point(positionInView.X, positionInView.Y + lineHeight);
            // Nothing moves when both the point and the point one line height below it are
            // visible.
            if (viewPort.Contains(positionInView) && viewPort.Contains(lowerPosition))
            {
                return;
            }

            this.VerticalScrollOffset = Math.Max(0, Math.Min(this.VerticalScrollOffset, positionInView.Y));
            this.VerticalScrollOffset = Math.Max(this.VerticalScrollOffset, lowerPosition.Y - viewPort.Height);

            // Horizontal follows the same pattern using the point alone. Offset 0, width 600, X
            // 700: max(0, 700 − 600) = 100.
            this.HorizontalScrollOffset = Math.Max(0, Math.Min(this.HorizontalScrollOffset, positionInView.X));
            this.HorizontalScrollOffset = Math.Max(this.HorizontalScrollOffset, positionInView.X - viewPort.Width);

            // Infinite offsets are kept off the scroll bars; the layout is invalidated either way.
            if (!double.IsInfinity(this.VerticalScrollOffset))
            {
                this.Owner.VerticalScrollBar.Value = this.VerticalScrollOffset;
            }

            if (!double.IsInfinity(this.HorizontalScrollOffset))
            {
                this.Owner.HorizontalScrollBar.Value = this.HorizontalScrollOffset;
            }
            this.InvalidateLayout();
        }

        private bool UpdateVerticalScroll(PointF location)
        {
            // Visible height in document units. It returns false, changing nothing, when the caret
            // rectangle already fits.
            double visibleHeight = this.editorCanvas.ActualHeight / this.ScaleFactor.Height;
            if (location.Y < this.VerticalScrollOffset)
            {
                // Above the view: scroll up so the location is at the top, never below 0.
                this.VerticalScrollOffset = Math.Max(location.Y, 0);
            }
            else if (location.Y + this.caretUI.CaretHeight > this.VerticalScrollOffset + visibleHeight)
            {
                // Below the view: the caret's bottom is aligned to the view bottom, capped at the
                // scroll bar maximum. Offset 0, visible 400, caret 20, Y 450 gives 450 − 400 + 20
                // = 70.
                this.VerticalScrollOffset = Math.Min(location.Y - visibleHeight + this.caretUI.CaretHeight, this.Owner.VerticalScrollBar.Maximum);
            }
            else
            {
                return false;
            }

            this.Owner.VerticalScrollBar.Value = this.VerticalScrollOffset;
            // Layout runs synchronously so the new offset takes effect before the caller
            // continues.
            this.UpdateEditorLayout();
            return true;
        }

        private void UpdateCaretPosition(DocumentPosition documentPosition)
        {
            // Works on a copy, so MoveToPrevious does not move the caller's position.
            DocumentPosition clone = new DocumentPosition(documentPosition);
            PointF carretPos = clone.CurrentPositionHandler.Location.Round();
            // At the start of a span, Y comes from a baseline rather than the position's location.
            // The previous inline is used when it sits on the same line, the current inline
            // otherwise. The caret's own baseline offset is subtracted so the baselines line up:
            // top 100, inline baseline 14 and caret baseline 12 give Y 102.
            if (clone.GetCurrentPositionInSpan() == 0 && clone.GetCurrentInlineBox() != null)
            {
                InlineLayoutBox currentInline = clone.GetCurrentInlineBox();
                ParagraphLineInfo currentLineInfo = clone.GetCurrentInlineBox().LineInfo;
                clone.MoveToPrevious();
                InlineLayoutBox previousInline = clone.GetCurrentInlineBox();
                if (currentLineInfo == previousInline.LineInfo)
                {
                    RectangleF previousInlineRect = previousInline.ControlBoundingRectangle;
                    carretPos.Y = previousInlineRect.Top + previousInline.BaselineOffset - this.caretUI.CaretBaseLineOffset;
                }
                else
                {
                    carretPos.Y = currentInline.ControlBoundingRectangle.Top + currentInline.BaselineOffset - this.caretUI.CaretBaseLineOffset;
                }
            }

            // Converted to canvas coordinates by subtracting the scroll offsets.
            this.SetCarretPosition(carretPos);
        }

        /// <summary>
        /// Sets focus on the UI.
        /// </summary>
        public override void FocusCaret()
        {
            this.FocusCaret(true);
        }

        /// <summary>
        /// Gets a value indicating whether the caret is focused.
        /// </summary>
        public override bool IsFocused
        {
            get
            {
                // True only when the focused element is the caret itself, not merely this
                // presenter.
                object focusedElement = TelerikHelper.GetFocusedElement(this);
                if (focusedElement == this.caretUI)
                {
                    return true;
                }

                return false;
            }
        }

        internal void FocusCaret(bool forceFocus)
        {
            // A non-forced call becomes forced only when this presenter is the focused element,
            // keyboard focus is within it, an owner exists and no note or comment is selected. In
            // that case focus is handed from the presenter to the caret; otherwise a non-forced
            // call does nothing.
            if (!forceFocus &&
                FocusManagerHelper.GetFocusedElement(this) == this &&
                Extensions.IsKeyboardFocusWithin(this) &&
                this.Owner != null &&
                this.Owner.SelectedNote == null &&
                this.Owner.SelectedComment == null)
            {
                forceFocus = true;
            }

            // Even a forced request is ignored when there is no owner or the owner is not
            // focusable.
            if (forceFocus && this.Owner != null && this.Owner.IsFocusable)
            {
                this.caretUI.Focus();
            }
        }

        /// <summary>
        /// Updates the current caret size.
        /// </summary>
        public override void UpdateCaretSize()
        {
            // The style is applied first, so UpdateCaretPosition reads the caret metrics after
            // SetStyle.
            this.UpdateCaretStyle();
            this.UpdateCaretPosition(this.CaretPosition);
        }

        private void UpdateCaretStyle()
        {
            // The caret takes the owner's final font size, an italic flag and the owner's caret
            // colour.
            this.caretUI.SetStyle(this.Owner.CurrentSpanStyle.CalculateFinalFontSize(), this.Owner.CurrentSpanStyle.FontStyle == FontStyles.Italic, this.Owner.CaretColor);
        }

        /// <summary>
        /// Shows the caret.
        /// </summary>
        public override void ShowCaret()
        {
            this.caretUI.Show();
        }

        /// <summary>
        /// Hides the caret.
        /// </summary>
        public override void HideCaret()
        {
            this.caretUI.Hide();
        }

        /// <summary>
        /// Gets the current page.
        /// </summary>
        /// <returns></returns>
        public override Int32 GetCurrentPage()
        {
            // The whole document is one continuous surface, so the page is always 1.
            return 1;
        }

        /// <summary>
        /// Return document position from a given Point
        /// </summary>
        /// <param name="viewPoint">A point in the current ViewPort of the DocumentWebLayoutPresenter</param>
        /// <returns>A DocumentPosition</returns>
        public override DocumentPosition GetDocumentPositionFromViewPoint(Point viewPoint)
        {
            DocumentPosition documentPosition = new DocumentPosition(this.Owner.Document);
            // The view point is converted to document coordinates and the position is set in the
            // owner's document.
            documentPosition.SetPosition(this.GetDocumentPointFromViewPoint(viewPoint).ToPointF());
            return documentPosition;
        }

        /// <summary>
        /// Converts a view point to a document point
        /// </summary>
        /// <param name="viewPoint">The point in the current control</param>
        /// <returns>A point in the document</returns>
        public override Point GetDocumentPointFromViewPoint(Point viewPoint)
        {
            // Unscale first, then add the scroll offsets. View (300, 150) at scale 1.5 with
            // offsets (0, 200) becomes document (200, 300).
            viewPoint.X = viewPoint.X / this.ScaleFactor.Width;
            viewPoint.Y = viewPoint.Y / this.ScaleFactor.Height;
            viewPoint.X += this.HorizontalScrollOffset;
            viewPoint.Y += this.VerticalScrollOffset;
            return viewPoint;
        }

        /// <summary>
        /// Return the current View Point of a given DocumentPosition
        /// </summary>
        /// <param name="position">The DocumentPosition</param>
        /// <returns>A Point in the View coordinat system</returns>
        public override Point GetViewPointFromDocumentPosition(DocumentPosition position)
        {
            Point viewPoint = position.Location.ToPoint();
            // Exact inverse of GetDocumentPointFromViewPoint: subtract the offsets, then scale.
            // Document (200, 300) returns to view (300, 150).
            viewPoint.X -= this.HorizontalScrollOffset;
            viewPoint.Y -= this.VerticalScrollOffset;
            viewPoint.X = viewPoint.X * this.ScaleFactor.Width;
            viewPoint.Y = viewPoint.Y * this.ScaleFactor.Height;
            return viewPoint;
        }

        protected override void SetCaretBlinking(bool isBlinking)
        {
            // The request is ignored when the caret does not hold focus.
            if (this.IsFocused)
            {
                this.caretUI.IsBlinking = isBlinking;
            }
        }

        /// <summary>
        /// Causes recreation of the UI.
        /// </summary>
        public override void RecreateUI()
        {
            // Without an owner the UI is only cleared. With one, a new layer stack is built from
            // the owner's builder, put on the canvas, and the owner relays out.
            this.ClearPresenterUI();

            if (this.Owner != null)
            {
                this.InitializeUILayers(this.Owner.UILayersBuilder);
                this.SetupUILayers();
                this.Owner.UpdateEditorLayout();
            }
        }

        private void SetCarretPosition(PointF carretPos)
        {
            // Canvas coordinates are document coordinates minus the scroll offsets; the canvas
            // render transform then applies the scale.
            Canvas.SetLeft(this.caretUI, carretPos.X - this.HorizontalScrollOffset);
            Canvas.SetTop(this.caretUI, carretPos.Y - this.VerticalScrollOffset);
        }

        /// <summary>
        /// Updates the editor layout.
        /// </summary>
        private void UpdateEditorLayout()
        {
            // UpdateLayout runs the invalidated measure and arrange at once, so callers see
            // updated scroll offsets and caret placement straight away.
            this.InvalidateMeasure();
            this.InvalidateArrange();
            this.UpdateLayout();
        }

        /// <summary>
        /// When overridden in a derived class, measures the size in layout required for child elements and determines a size for the <see cref="T:System.Windows.FrameworkElement"/>-derived class.
        /// </summary>
        /// <param name="availableSize">The available size that parent elements can give to child elements.</param>
        /// <returns>
        /// The size that this element determines it needs during layout, based on its calculations of child element sizes.
        /// </returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            // The previous document width is kept so the comments layer is refreshed only when the
            // width changes.
            float oldDocumentWidth = this.Owner.Document.DesiredSize.Width;

            // Wrap width in document units: available width minus the comments pane scaled to
            // pixels, divided by the scale. Available 1000, pane 200 and scale 2 give (1000 − 400)
            // / 2 = 300. An infinite width stays infinite.
            double desiredWidth = availableSize.Width;
            if (!double.IsPositiveInfinity(availableSize.Width))
            {
                double commentsWidth = 0;
                if (this.Owner.ShowComments)
                {
                    commentsWidth = this.Owner.CommentPaneMinWidth * this.ScaleFactor.Width;
                }

                desiredWidth = (availableSize.Width - commentsWidth) / this.ScaleFactor.Width;
            }

            if (this.Owner.ShowComments)
            {
                // With comments shown, a narrow control could make the width negative, so it is
                // floored at 0.
                desiredWidth = Math.Max(0, desiredWidth);
            }

            // Flow wraps at the computed width with the maximum height; FlowNoWrap and Paged
            // measure at the maximum document size. Other modes are not re-measured here.
            switch (this.Owner.Document.LayoutMode)
            {
                case DocumentLayoutMode.Flow:
                    this.Owner.Document.Measure(new SizeF((float)desiredWidth, RadDocument.MAX_DOCUMENT_SIZE.Height));
                    break;
                case DocumentLayoutMode.FlowNoWrap:
                case DocumentLayoutMode.Paged:
                    this.Owner.Document.Measure(RadDocument.MAX_DOCUMENT_SIZE);
                    break;
            }

            double arrangeWidth;

            // The computed width is used when the owner stretches, the width is finite and
            // wrapping is allowed. Otherwise the document's own measured width is used.
            if (this.Owner.HorizontalAlignment == HorizontalAlignment.Stretch &&
                !double.IsInfinity(desiredWidth) &&
                this.Owner.Document.LayoutMode != DocumentLayoutMode.FlowNoWrap)
            {
                arrangeWidth = desiredWidth;
            }
            else
            {
                arrangeWidth = this.Owner.Document.DesiredSize.Width;
            }

            SizeF documentDesired = new SizeF((float)arrangeWidth, RadDocument.MAX_DOCUMENT_SIZE.Height);
            
            // The document is arranged at the origin with the maximum height; its resulting height
            // becomes the extent height.
            this.Owner.Document.Arrange(new RectangleF(PointF.Empty, documentDesired));
            Size size = new Size(arrangeWidth, this.Owner.Document.DesiredSize.Height);

            double commenstWidth = 0;
            if (this.Owner.ShowComments)
            {
                // With comments shown, the comments layer is refreshed only when the document
                // width changed, and the pane width is added in document units.
                if (oldDocumentWidth != size.Width)
                {
                    var commentsLayer = this.UILayers.GetLayerByName(DefaultUILayers.CommentsLayer) as CommentsUILayer;
                    if (commentsLayer != null)
                    {
                        commentsLayer.DoOnPresentationChanged();
                    }
                }

                commenstWidth = this.Owner.CommentPaneMinWidth;
                size.Width += commenstWidth;
            }

            // The requested size is the scaled extent, rounded up and capped by the available
            // size. An extent of 500×2000 at scale 1.5 gives 750×3000, and with 800×600 available
            // the result is 750×600.
            Size layoutDesired = new Size(Math.Ceiling(size.Width * this.ScaleFactor.Width), Math.Ceiling(size.Height * this.ScaleFactor.Height));
            Size actualSize = new Size(Math.Min(availableSize.Width, layoutDesired.Width), Math.Min(availableSize.Height, layoutDesired.Height));

            // When the document is wider than the arrange width, the scroll extent grows, but the
            // requested size computed above stays the same.
            if (this.Owner.Document.DesiredSize.Width > size.Width)
            {
                size.Width = this.Owner.Document.DesiredSize.Width + commenstWidth;
            }

            // Visible area and scroll ranges in document units. Visible 500×400 on a 500×2000
            // extent gives a vertical range of 1600 and a horizontal range of 0; the range is
            // negative when the content is smaller.
            double visibleWidth = actualSize.Width / this.ScaleFactor.Width;
            double visibleHeight = actualSize.Height / this.ScaleFactor.Height;
            double maxCanPeekVertically = size.Height - visibleHeight;
            double maxCanPeekHorizontally = size.Width - visibleWidth;

            // Offsets are clamped only when the handler is uninitialized or its maximum differs
            // from the new range. Math.Max keeps the offset at 0 or more even when the range is
            // negative.
            if (!this.HorizontalScrollHandler.IsInitialized || this.HorizontalScrollHandler.Maximum != maxCanPeekHorizontally)
            {
                if (this.HorizontalScrollOffset > maxCanPeekHorizontally)
                {
                    this.HorizontalScrollOffset = Math.Max(0, maxCanPeekHorizontally);
                }
            }

            if (!this.VerticalScrollHandler.IsInitialized || this.VerticalScrollHandler.Maximum != maxCanPeekVertically)
            {
                if (this.VerticalScrollOffset > maxCanPeekVertically)
                {
                    this.VerticalScrollOffset = Math.Max(0, maxCanPeekVertically);
                }
            }

            this.UpdateCaretStyle();

            // A fresh scale transform on the canvas lets layer children keep document units.
            ScaleTransform transform = new ScaleTransform();
            transform.ScaleX = this.ScaleFactor.Width;
            transform.ScaleY = this.ScaleFactor.Height;
            this.editorCanvas.RenderTransform = transform;

            // The viewport uses the possibly clamped offsets. The layers update and arrange before
            // the scroll bars change.
            RectangleF viewPort = new RectangleF((float)this.HorizontalScrollOffset, (float)this.VerticalScrollOffset, (float)visibleWidth, (float)visibleHeight);
            this.UpdateUILayersViewPortSize(viewPort);
            this.ArrangeUILayers();

            // Visibilities are recorded so a change caused by UpdateScrollBar can be detected
            // below.
            Visibility oldVerticalScrollBarVisibility = this.Owner.VerticalScrollBar.Visibility;
            if (!this.VerticalScrollHandler.IsInitialized || this.VerticalScrollHandler.Maximum != maxCanPeekVertically)
            {
                UpdateScrollBar(visibleHeight, maxCanPeekVertically, this.Owner.VerticalScrollBar, this.Owner.VerticalScrollBarVisibility);
            }

            Visibility oldHorizontalScrollBarVisibility = this.Owner.HorizontalScrollBar.Visibility;

            if (!this.HorizontalScrollHandler.IsInitialized || this.HorizontalScrollHandler.Maximum != maxCanPeekHorizontally)
            {
                UpdateScrollBar(visibleWidth, maxCanPeekHorizontally, this.Owner.HorizontalScrollBar, this.Owner.HorizontalScrollBarVisibility);
            }

            // The base measure receives the capped size.
            base.MeasureOverride(actualSize);

            if (oldVerticalScrollBarVisibility != this.Owner.VerticalScrollBar.Visibility)
            {
                // A visibility change makes the scroll bar's parent measure again. This is queued
                // at Send priority rather than run inside this pass, and the owner is checked
                // again when it runs.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (this.Owner != null)
                    {
                        var parent = (FrameworkElement)this.Owner.VerticalScrollBar.Parent;
                        parent.InvalidateMeasure();
                    }
                }), System.Windows.Threading.DispatcherPriority.Send);
            }

            if (oldHorizontalScrollBarVisibility != this.Owner.HorizontalScrollBar.Visibility)
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (this.Owner != null)
                    {
                        var parent = (FrameworkElement)this.Owner.HorizontalScrollBar.Parent;
                        parent.InvalidateMeasure();
                    }
                }), System.Windows.Threading.DispatcherPriority.Send);
            }

            // Never larger than the available size in either dimension.
            return actualSize;
        }

        /// <summary>
        /// When overridden in a derived class, positions child elements and determines a size for a <see cref="T:System.Windows.FrameworkElement"/> derived class.
        /// </summary>
        /// <param name="finalSize">The final area within the parent that this object should use to arrange itself and its children.</param>
        /// <returns>
        /// The actual size that is used after the element is arranged in layout.
        /// </returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // Viewport from the final size, unscaled, at the current offsets.
            RectangleF viewPort = new RectangleF((float)this.HorizontalScrollOffset, (float)this.VerticalScrollOffset, (float)(finalSize.Width / this.ScaleFactor.Width), (float)(finalSize.Height / this.ScaleFactor.Height));
            Size desiredSize = this.Owner.Document.DesiredSize.ToSize();
            if (this.Owner.ShowComments)
            {
                desiredSize.Width += this.Owner.CommentPaneMinWidth;
            }

            // Scaled extent including the comments pane, rounded up; ScrollableWidth and
            // ScrollableHeight report it.
            this.presenterDesiredSize = new Size(
                Math.Ceiling(desiredSize.Width * this.ScaleFactor.Width), Math.Ceiling(desiredSize.Height * this.ScaleFactor.Height));

            Size newFinalSize = finalSize;
            // An infinite dimension is replaced by the extent, because Math.Min against infinity
            // yields the extent.
            if (double.IsInfinity(newFinalSize.Width))
            {
                newFinalSize.Width = Math.Min(finalSize.Width, this.presenterDesiredSize.Width);
            }
            if (double.IsInfinity(newFinalSize.Height))
            {
                newFinalSize.Height = Math.Min(finalSize.Height, this.presenterDesiredSize.Height);
            }

            // Only the always-updating layers refresh here; full updates happen in
            // MeasureOverride.
            this.UpdateUILayersViewPortSizeOnArrange(viewPort);
            double expansion = 0;
            // DisableClipping removes the clip. Otherwise the clip is set in canvas coordinates,
            // before the render transform, so the final size is divided by the scale.
            if (this.Owner.DisableClipping)
            {
                this.editorCanvas.ClearValue(UIElement.ClipProperty);
            }
            else
            {
                this.editorCanvas.Clip = new RectangleGeometry() { Rect = new Rect(-expansion, 0, newFinalSize.Width / this.ScaleFactor.Width + expansion, newFinalSize.Height / this.ScaleFactor.Height + expansion) };
            }

            this.ArrangeUILayersWhenNotInvalidated();
            base.ArrangeOverride(newFinalSize);
            // The caret is positioned last, after base arrangement, using the current scroll
            // offsets.
            this.UpdateCaretPosition(this.CaretPosition);
            // For each finite dimension the result is at least the final size; for an infinite one
            // it is the extent-based size.
            return new Size(
                double.IsInfinity(finalSize.Width) ? newFinalSize.Width : Math.Max(newFinalSize.Width, finalSize.Width),
                double.IsInfinity(finalSize.Height) ? newFinalSize.Height : Math.Max(newFinalSize.Height, finalSize.Height));
        }

        /// <summary>
        /// Gets the bounds of the current section.
        /// </summary>
        /// <returns></returns>
        protected override Rect GetCurrentSectionBoundsInViewOverride()
        {
            // An empty rect is returned when the caret has no section box.
            SectionLayoutBox currentSectionBox = this.Owner.Document.CaretPosition.GetCurrentSectionBox();
            if (currentSectionBox == null)
            {
                return new Rect();
            }

            RectangleF boundingRectangle = currentSectionBox.ControlBoundingRectangle;
            // Only the origin is shifted by the scroll offsets and scaled; width and height come
            // straight from the section box.
            Rect boundingRect = new Rect(
                (boundingRectangle.Left - this.HorizontalScrollOffset) * this.ScaleFactor.Width,
                (boundingRectangle.Top - this.VerticalScrollOffset) * this.ScaleFactor.Height,
                boundingRectangle.Width,
                boundingRectangle.Height);
            return boundingRect;
        }

        protected override DropPositionMarker GetDropPositionMarker()
        {
            // Null when the template supplied no drop position marker.
            return this.dropPositionMarker;
        }

        public override void ScrollToNote(Note note)
        {
            // Does nothing when no layout info is found.
            NoteLayoutInfo info = this.GetNoteLayoutInfo(note);
            if (info == null)
            {
                return;
            }

            // Note position is the section box origin plus the note's bounding rectangle location.
            RectangleF location = info.ContainingSectionBox.ControlBoundingRectangle;
            Point positionInView = location.Location.ToPoint();
            positionInView.X += info.BoundingRectangle.Location.X;
            positionInView.Y += info.BoundingRectangle.Location.Y;

            // The note body's height serves as the line height, so ScrollToPointInView tries to
            // show the whole body.
            float lineHeight = note.Body.DesiredSize.Height;

            this.ScrollToPointInView(positionInView, lineHeight);
        }

        private NoteLayoutInfo GetNoteLayoutInfo(Note note)
        {
            // Returns null for a missing note, a missing range end or a range end without a start.
            if (note == null)
            {
                return null;
            }

            if (note.AssociatedRangeEnd == null || note.AssociatedRangeEnd.Start == null)
            {
                return null;
            }

            // Only endnotes resolve: any other range start gives null, so ScrollToNote does
            // nothing for it.
            EndnoteRangeStart endnoteStart = note.AssociatedRangeEnd.Start as EndnoteRangeStart;
            NoteLayoutInfo result = null;
            if (endnoteStart != null)
            {
                // Searches the layout boxes of every section and casts each to a section box. The
                // first box that reports endnote info wins.
                var associatedBoxes = this.Owner.Document.Sections
                    .SelectMany(section => section.GetAssociatedLayoutBoxes());

                result = associatedBoxes
                    .Select(sb => ((SectionLayoutBox)sb).GetEndnoteLayoutInfo(endnoteStart))
                    .FirstOrDefault(info => info != null);
            }

            return result;
        }
    }
}
