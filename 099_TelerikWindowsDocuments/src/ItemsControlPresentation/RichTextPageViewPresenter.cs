/*
 * Shows one section layout box of the owner's document on a canvas of stacked UI layers, and turns
 * mouse and keyboard input on that canvas into caret moves, selection changes and edits. Setting
 * Owner attaches the canvas input handlers and builds the layers once from the owner's builder. It
 * then subscribes to document, selection and caret events and creates a RadDocumentEditor;
 * replacing or clearing the owner detaches all of this first. Each measure pass measures and
 * arranges the whole document, finds the section at SectionBoxIndex, and uses that section's top
 * as the vertical offset between canvas and document coordinates for the mouse, the caret and the
 * layers. Keyboard, mouse-move and caret handling act only when the caret's section box is the one
 * shown here.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Telerik.Windows.Documents.DocumentStructure;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.UI;
using Telerik.Windows.Documents.UI.Adorner;
using Telerik.Windows.Documents.UI.Layers;
using Telerik.Windows.Documents.UI.UIProviders;
using System.Windows.Media.Effects;
using System.ComponentModel;

namespace Telerik.Windows.Documents.ItemsControlPresentation
{
	/// <summary>
	/// This class has been deprecated.
	/// </summary>
#pragma warning disable 612, 618
	[Obsolete("This class has been deprecated.")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class RichTextPageViewPresenter : ContentControl, IUILayerContainer
	{
		#region Fields

		/// <summary>
		/// IsLayerSupported compares a layer's Name against this list, so these four layers are
		/// reported as unsupported.
		/// </summary>
		static readonly List<string> UnsupportedLayers = new List<string>()
		{
			DefaultUILayers.PagesLayer, 
			DefaultUILayers.HeaderFooterLayer, 
			DefaultUILayers.HeaderFooterOverlayLayer,
			DefaultUILayers.TableMovementLayer
		};

		/// <summary>
		/// Last mouse position in document coordinates (control position plus scroll offsets);
		/// MouseMove stores it and SetProperCursor reads it to find the hovered layout box.
		/// </summary>
		Point mousePosition;
		IDocumentEditorPresenterContainer owner;
		/// <summary>
		/// Set to the top of the shown section box whenever layers are updated; it is added to
		/// mouse points and subtracted when placing the caret. Example: a section whose top is 1100
		/// and a click at Y 40 gives document Y 1140.
		/// </summary>
		double verticalScrollOffset;
		/// <summary>
		/// Horizontal counterpart, used in the same conversions as the vertical offset.
		/// </summary>
		double horizontalScrollOffset;
		/// <summary>
		/// Focus target for the presenter; its IsTabStop backs IsFocusable, and SetupUILayers
		/// places it on the foreground layer.
		/// </summary>
		Caret caretUI;
		internal bool IsFocusable
		{
			get
			{
				return this.caretUI.IsTabStop;
			}

			set
			{
				this.caretUI.IsTabStop = value;
			}
		}

		ImageAdornerUI imageAdornerUI;
		RectangleF viewportRectangle;
		/// <summary>
		/// Cached result of GetSectionLayoutBoxToDisplay; it is cleared when the index changes, on
		/// PresentationChanged and at every MeasureOverride, so a relayout never leaves a stale
		/// box.
		/// </summary>
		SectionLayoutBox cachedSectionBoxToDisplay;
		MouseSelectionHandler mouseSelectionHandler;
		KeyboardSelectionHandler keyboardSelectionHandler;
		CaretTextInputHandler caretTextInputHandler;
		Canvas pageCanvas;
		/// <summary>
		/// Zero-based index into the document's section layout boxes, exposed as SectionBoxIndex.
		/// </summary>
		int pageNumber;
		/// <summary>
		/// The layer stack is built from the first non-null owner's builder only; later owners
		/// reuse the same stack.
		/// </summary>
		bool uiLayersInitialized;
		/// <summary>
		/// Set by MeasureOverride after it pushes the viewport to every layer; ArrangeOverride then
		/// arranges all layers instead of only those with ShouldUpdateWhenNotInvalidated, and
		/// resets the flag.
		/// </summary>
		bool uiLayersViewPortInvalidated;
		/// <summary>
		/// Recreated for each attached document; keyboard copy, paste, delete, cut, undo and redo
		/// go through it.
		/// </summary>
		RadDocumentEditor documentEditor;
		/// <summary>
		/// Rectangle of the shown section in document coordinates, filled in MeasureOverride; the
		/// viewport is offset by its location and clipped to it.
		/// </summary>
		RectangleF currentPageBoundingRectangle;
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the owner of this <see cref="Telerik.Windows.Documents.ItemsControlPresentation.RichTextPageViewPresenter"/>.
		/// </summary>
		public IDocumentEditorPresenterContainer Owner
		{
			get
			{
				return this.owner;
			}

			internal set
			{
				// Assigning the same owner does nothing, so handlers are not detached and attached
				// twice.
				if (this.owner == value)
				{
					return;
				}

				// Detaching must happen while the old owner is still in the field, because the
				// detach code reads this.owner to find the old document.
				this.OnOwnerChanging();
				this.owner = value;

				if (this.owner != null)
				{
					this.imageAdornerUI.ImageSelectionAdornerSettings = value.ImageSelectionAdornerSettings;
				}

				this.OnOwnerChanged();
			}
		}

		/// <summary>
		/// Gets or sets the viewport rectangle.
		/// </summary>
		public RectangleF ViewportRectangle
		{
			get
			{
				return this.viewportRectangle;
			}

			set
			{
				if (this.viewportRectangle != value)
				{
					this.viewportRectangle = value;
					this.InvalidateLayout();
				}
			}
		}

		private DocumentPosition CaretPosition
		{
            // Read through Owner each time, so it needs a non-null owner and document.
            get { return this.Owner.Document.CaretPosition; }	    
		}

		/// <summary>
		/// Gets or sets the section box index.
		/// </summary>
		public int SectionBoxIndex
		{
			get
			{
				return this.pageNumber;
			}

			set
			{
				// A new index drops the cached box so the next lookup walks to the new section.
				if (this.pageNumber != value)
				{
					this.pageNumber = value;
					this.cachedSectionBoxToDisplay = null;
				}
			}
		}

		/// <summary>
		/// Gets the page canvas.
		/// </summary>
		public Panel PageCanvas
		{
			get
			{
				return this.pageCanvas;
			}
		}

		/// <summary>
		/// Gets the UI layers.
		/// </summary>
		/// <value>The UI layers.</value>
		public UILayerStack UILayers
		{
			// Null until the first owner is set; SetupUILayers, ClearLayers and the viewport and
			// arrange methods enumerate it.
			get;
			private set;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Initializes a new instance of the <see cref="RichTextPageViewPresenter"/> class.
		/// </summary>
		public RichTextPageViewPresenter()
		{
			this.HorizontalAlignment = HorizontalAlignment.Center;
			this.caretUI = new Caret();
			this.caretTextInputHandler = new CaretTextInputHandler(this, this.caretUI);
			// The caret starts hidden and is shown later only when the shown section holds the
			// caret.
			this.HideCarret();
			
			this.pageCanvas = new Canvas();
			// A transparent brush, unlike a null background, lets the canvas receive mouse events
			// over empty areas.
			this.pageCanvas.Background = new SolidColorBrush(Colors.Transparent);
			this.Content = this.pageCanvas;

            this.imageAdornerUI = new ImageAdornerUI();
            // Adorner edits go through DocumentPresenterBase with UpdateEditorLayout as the
            // callback, which forces a synchronous relayout.
            this.imageAdornerUI.ImageResized += adornerUI_ImageResized;
            this.imageAdornerUI.ImageRotated += adornerUI_ImageRotated;
            this.imageAdornerUI.BlockMoved += adornerUI_BlockMoved;

		    // The caret is placed again once the element is loaded, because
		    // DoOnCaretLocationChanged does nothing while the canvas height is still 0.
		    this.Loaded += this.RichTextPageViewPresenter_Loaded;
		}

		private void RichTextPageViewPresenter_Loaded(object sender, RoutedEventArgs e)
		{
			if (this.Owner == null || this.Owner.Document == null)
			{
				return;
			}

			this.DoOnCaretLocationChanged();
		}

		private void InitializeUILayers(UILayersBuilder builder)
		{
			// The stack must exist before the builder is handed this container.
			this.UILayers = new UILayerStack();
			builder.BuildUILayers(this);
		}

		private void SetupUILayers()
		{
			// Hiding the selection and clearing every layer and the canvas first means repeated
			// calls, one per document change, do not add the adorner or caret twice.
			this.imageAdornerUI.HideSelection();

			this.ClearLayers();

			this.pageCanvas.Children.Clear();

			UIElementsLayer adornerLayer = this.UILayers.GetLayerByName(DefaultUILayers.AdornerLayer) as UIElementsLayer;
			if (adornerLayer != null)
			{
				// The adorner is placed only if an adorner layer exists and is a UIElementsLayer.
				adornerLayer.AddChild(this.imageAdornerUI);
			}
			
			SelectionUILayer selectionLayer = this.UILayers.GetLayerByName(DefaultUILayers.SelectionLayer) as SelectionUILayer;
			if (selectionLayer != null)
			{
				// Selection of image inlines and floating image blocks is drawn by the image
				// adorner instead of the default selection.
				selectionLayer.RegisterInlineSelectionHandler(typeof(ImageInline), this.imageAdornerUI);
				selectionLayer.RegisterInlineSelectionHandler(typeof(FloatingImageBlock), this.imageAdornerUI);
			}


			UIElementsLayer foregroundLayer = this.UILayers.GetLayerByName(DefaultUILayers.ForegroundLayer) as UIElementsLayer;
			if (foregroundLayer != null)
			{
				foregroundLayer.AddChild(this.caretUI);
			}

			// Layer elements are added in stack order, so later layers are drawn above earlier
			// ones.
			foreach (IUILayer layer in this.UILayers)
			{
				this.pageCanvas.Children.Add(layer.GetLayerUIElement());
			}
		}

		private void OnOwnerChanging()
		{
			this.DettachFromEvents();
		}

		internal void DettachFromEvents()
		{
			// Nothing was attached while there was no owner.
			if (this.owner == null)
			{
				return;
			}

			this.pageCanvas.MouseLeftButtonDown -= this.EditorCanvas_MouseLeftButtonDown;
			this.pageCanvas.MouseLeftButtonUp -= this.EditorCanvas_MouseLeftButtonUp;
			this.pageCanvas.MouseMove -= this.EditorCanvas_MouseMove;

			// Document, selection and caret handlers come off between the mouse and key handlers,
			// mirroring the attach order in OnOwnerChanged.
			this.DoOnDocumentChanging();

			this.pageCanvas.KeyDown -= this.EditorCanvas_KeyDown;
			this.pageCanvas.KeyUp -= this.EditorCanvas_KeyUp;
		}

		private void OnOwnerChanged()
		{
			if (this.owner == null)
			{
				return;
			}

			this.pageCanvas.MouseLeftButtonDown += this.EditorCanvas_MouseLeftButtonDown;
			this.pageCanvas.MouseLeftButtonUp += this.EditorCanvas_MouseLeftButtonUp;
			this.pageCanvas.MouseMove += this.EditorCanvas_MouseMove;

			if (!this.uiLayersInitialized)
			{
				this.InitializeUILayers(this.owner.UILayersBuilder);
				this.uiLayersInitialized = true;
			}

			// Layers must exist by this point, because DoOnDocumentChanged calls SetupUILayers.
			this.DoOnDocumentChanged();

			this.pageCanvas.KeyDown += this.EditorCanvas_KeyDown;
			this.PageCanvas.KeyUp += this.EditorCanvas_KeyUp;
		}

		private void Document_PresentationChanged(object sender, EventArgs e)
		{
			// A presentation change can replace the layout boxes, so the cached section box is
			// dropped before layout reruns.
			this.cachedSectionBoxToDisplay = null;
			this.InvalidateLayout();
		}

		internal void DoOnDocumentChanging()
		{
			if (this.Owner == null || this.owner.Document == null)
			{
				return;
			}

			// Unsubscribing must happen while Owner still points at the old document, or its
			// handlers stay attached.
			this.DeatachFromCaretPositionEvents();
			this.Owner.Document.Selection.SelectionChanged -= this.Selection_SelectionChanged;
			this.Owner.Document.PresentationChanged -= this.Document_PresentationChanged;
		}

		internal void DoOnDocumentChanged()
		{
			if (this.owner == null || this.owner.Document == null)
			{
				return;
			}

			this.Owner.Document.PresentationChanged += this.Document_PresentationChanged;

			this.AttachToCaretPositionEvents();
			this.Owner.Document.Selection.SelectionChanged += this.Selection_SelectionChanged;
			// A fresh editor is made for each document, and AcceptsReturn is copied from the owner
			// only at this point.
			this.documentEditor = new RadDocumentEditor(this.Owner.Document);
			this.documentEditor.AcceptsReturn = this.Owner.AcceptsReturn;
			// Layers are rebuilt before layout is invalidated and the caret is positioned, since
			// the caret lives on the foreground layer.
			this.SetupUILayers();
			this.InvalidateLayout();
			this.DoOnCaretLocationChanged();
		}

		private void AttachToCaretPositionEvents()
		{
			this.Owner.Document.CaretPosition.LocationChanged += this.CarretPosition_LocationChanged;
			this.Owner.Document.CaretPosition.LocationChanging += this.CaretPosition_LocationChanging;
        }

		private void DeatachFromCaretPositionEvents()
		{
			this.Owner.Document.CaretPosition.LocationChanged -= this.CarretPosition_LocationChanged;
			this.Owner.Document.CaretPosition.LocationChanging -= this.CaretPosition_LocationChanging;
		}

		private void Selection_SelectionChanged(object sender, EventArgs e)
		{
			// Only arrange is requested, so just the layers with ShouldUpdateWhenNotInvalidated
			// are refreshed unless a measure has also run.
			this.InvalidateArrange();
		}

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

		private void EditorCanvas_KeyUp(object sender, KeyEventArgs e)
		{
			// The hyperlink cursor is re-evaluated after each key release.
			this.SetProperCursor();
		}

		private void EditorCanvas_KeyDown(object sender, KeyEventArgs e)
		{
			// Keys are ignored unless this presenter shows the section holding the caret.
			SectionLayoutBox sectionLayoutBoxToDisplay = this.GetSectionLayoutBoxToDisplay();
			if (sectionLayoutBoxToDisplay != this.owner.Document.CaretPosition.GetCurrentSectionBox())
			{
				return;
			}

			// Blinking stops while the key is processed and is restarted by the dispatcher call at
			// the end.
			this.caretUI.IsBlinking = false;

			bool isCtrlOrCommandPressed = DocumentPresenterBase.IsCtrlOrMacPressed;
			bool isShiftPressed = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift;
			bool isCopyShortcut = DocumentPresenterBase.IsCtrlOrMacPressed && isShiftPressed;

			// Keys count as handled by default; branches that do nothing with a key set this back
			// to false so it bubbles on.
			e.Handled = true;

			this.SetProperCursor();

			// While the mouse handler is tracking or dragging, keys are swallowed with no action.
			if (this.mouseSelectionHandler != null && (this.mouseSelectionHandler.IsTracking || this.mouseSelectionHandler.IsDragging))
			{
				e.Handled = true;
			}
			else if (e.Key == Key.Left)
			{
				this.caretUI.IsBlinking = false;

				// Left with a selection and no Shift collapses the caret to the start of the last
				// range instead of moving a further step.
				if (!this.owner.Document.Selection.IsEmpty && isShiftPressed == false)
				{
					this.CaretPosition.MoveToPosition(this.owner.Document.Selection.Ranges.Last.StartPosition);
				}
				else
				{
					// Ctrl (or the Mac key) moves by word start instead of by one position.
					if (DocumentPresenterBase.IsCtrlOrMacPressed)
					{
						this.CaretPosition.MoveToPreviousWordStart();
					}
					else
					{
						this.CaretPosition.MoveToPrevious();
					}
				}
			}
			else if (e.Key == Key.Right)
			{
				if (!this.owner.Document.Selection.IsEmpty && isShiftPressed == false)
				{
					this.CaretPosition.MoveToPosition(this.owner.Document.Selection.Ranges.Last.EndPosition);
				}
				else if (isCtrlOrCommandPressed)
				{
					this.CaretPosition.MoveToNextWordStart();
				}
				else
				{
					this.CaretPosition.MoveToNext();
				}
			}
			else if (e.Key == Key.Up)
			{
				// Unlike Left, collapsing does not replace the move: the caret goes to the first
				// range's start and then still moves up.
				if (isShiftPressed == false && this.owner.Document.Selection.IsEmpty == false)
				{
					this.CaretPosition.MoveToPosition(this.owner.Document.Selection.Ranges.First.StartPosition);
				}

				if (isCtrlOrCommandPressed)
				{
					// move to first position in paragraph
					DocumentPosition tmp = new DocumentPosition(this.CaretPosition, false);
					tmp.MoveToFirstPositionInParagraph();

					// Ctrl+Up already at a paragraph start jumps to the previous paragraph's
					// start; otherwise it goes to the start of the current paragraph.
					if (tmp == this.CaretPosition)
					{
						// if we are at first position in paragraph move to the first position in the previous paragraph
						this.CaretPosition.MoveToFirstPositionInPreviousParagraph();
					}
					else
					{
						this.CaretPosition.MoveToFirstPositionInParagraph();
					}
				}
				else
				{
					this.CaretPosition.MoveUp();
				}
			}
			else if (e.Key == Key.Down)
			{
				// Mirrors Up: collapse to the end of the last range, then move down.
				if (isShiftPressed == false && this.owner.Document.Selection.IsEmpty == false)
				{
					this.CaretPosition.MoveToPosition(this.owner.Document.Selection.Ranges.Last.EndPosition);
				}

				if (isCtrlOrCommandPressed)
				{
					this.CaretPosition.MoveToFirstPositionInNextParagraph();
				}
				else
				{
					this.CaretPosition.MoveDown();
				}
			}
			else if (e.Key == Key.Home)
			{
				if (isCtrlOrCommandPressed)
				{
					this.CaretPosition.MoveToFirstPositionInDocument();
				}
				else
				{
					this.CaretPosition.MoveToCurrentLineStart();
				}
			}
			else if (e.Key == Key.End)
			{
				if (isCtrlOrCommandPressed)
				{
					this.CaretPosition.MoveToLastPositionInDocument();
				}
				else
				{
					this.CaretPosition.MoveToCurrentLineEnd();
				}
			}
			else if (e.Key == Key.C && (isCtrlOrCommandPressed || isCopyShortcut))
			{
				// ctrl + c
				this.documentEditor.Copy(e);
			}
			else if (e.Key == Key.A && isCtrlOrCommandPressed)
			{
				// ctrl + a
				this.owner.Document.Selection.SelectAll();
				// The new selection has to be redrawn, so arrange is requested.
				this.InvalidateArrange();
			}
			else if (e.Key == Key.Escape)
			{
				// escape
				if (this.mouseSelectionHandler == null || !this.mouseSelectionHandler.CancelSelection())
				{
					e.Handled = false;
				}
			}
			else if (!this.owner.IsReadOnly)
			{
				if (e.Key == Key.Tab)
				{
					// With an empty selection a tab character is written to the caret's Text; with
					// a selection the key is consumed with no effect.
					if (this.owner.Document.Selection.IsEmpty)
					{
						this.caretUI.Text = "\t";
					}
				}
				else if (e.Key == Key.Back)
				{
					// Delete(true) serves Backspace and Delete(false) serves Delete, and focus is
					// forced back to the caret after either.
					this.documentEditor.Delete(true);
					this.FocusCaret(true);
				}
				else if (e.Key == Key.Delete)
				{
					this.documentEditor.Delete(false);
					this.FocusCaret(true);
				}
				else if (e.Key == Key.B && (isCtrlOrCommandPressed || isCopyShortcut))
				{
				}
				else if (e.Key == Key.V && (isCtrlOrCommandPressed || isCopyShortcut))
				{
					// ctrl + v
					this.documentEditor.Paste(this.owner.GetCurrentSpanStyle(), e);
				}
				else if (e.Key == Key.Z && isCtrlOrCommandPressed)
				{
					// ctrl + z
					this.documentEditor.Undo();
				}
				else if (e.Key == Key.Y && isCtrlOrCommandPressed)
				{
					// ctrl + y
					this.documentEditor.Redo();
				}
				else if (e.Key == Key.X && isCtrlOrCommandPressed)
				{
					// Cut runs only with a selection, but the relayout and refocus run either way.
					if (!this.owner.Document.Selection.IsEmpty)
					{
						this.documentEditor.Cut(e);
					}
					this.UpdateEditorLayout();
					this.FocusCaret(true);
				}
				else
				{
					e.Handled = false;
				}
			}
			else
			{
				e.Handled = false;
			}


			// schedule a caret blinking startup after all pending layout passes are done
			this.Dispatcher.BeginInvoke((Action)delegate
			{
				if (!this.caretUI.IsBlinking)
				{
					this.caretUI.IsBlinking = true;
				}
			});
		}

		private void EditorCanvas_MouseMove(object sender, MouseEventArgs e)
		{
			SectionLayoutBox sectionLayoutBoxToDisplay = this.GetSectionLayoutBoxToDisplay();
			if (sectionLayoutBoxToDisplay != this.owner.Document.CaretPosition.GetCurrentSectionBox())
			{
				return;
			}

			// Converted to document coordinates by adding the scroll offsets.
			this.mousePosition = e.GetPosition(this);
			this.mousePosition.X += this.horizontalScrollOffset;
			this.mousePosition.Y += this.verticalScrollOffset;

			if (this.mouseSelectionHandler != null)
			{
				// Without a selection handler the move only records the position.
				this.mouseSelectionHandler.RegisterDocumentMouseMove(this.mousePosition, SourceType.Mouse);
			}
		}

		private void SetProperCursor()
		{
			// Uses the last recorded mouse position; over a hyperlink that has a UI provider the
			// cursor becomes a hand when the navigation mode fires clicks, otherwise an I-beam.
			InlineLayoutBox inlineLayoutBox = this.owner.Document.GetLayoutBoxByPosition(this.mousePosition.ToPointF()) as InlineLayoutBox;
			if (inlineLayoutBox != null && inlineLayoutBox.AssociatedInline.IsInHyperlink)
			{
				HyperlinkUIProviderBase uiElementProvider = DocumentPresenterBase.GetHyperlinkProvider(inlineLayoutBox, this.Owner.GetUIProviderRegistry());
				if (uiElementProvider != null)
				{
					uiElementProvider.UIElement.Cursor = HyperlinkNavigationModeHelper.ShouldFireHyperlinkClick(this.Owner.Document.HyperlinkNavigationMode) ? Cursors.Hand : Cursors.IBeam;
				}
			}
		}

		private void EditorCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// The click point is converted the same way as in MouseMove; unlike MouseMove, there
			// is no section check here.
			Point point = e.GetPosition(this);
			point.X += this.horizontalScrollOffset;
			point.Y += this.verticalScrollOffset;

			if (this.mouseSelectionHandler != null)
			{
                this.mouseSelectionHandler.RegisterDocumentMouseDown((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control, (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift, point, null, SourceType.Mouse);
			}

			// The caret is always focused and the click marked handled, even without a selection
			// handler.
			this.FocusCaret(true);
			e.Handled = true;
		}

		private void EditorCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			if (this.mouseSelectionHandler != null)
			{
                this.mouseSelectionHandler.RegisterDocumentMouseUp(SourceType.Mouse);
			}
		}

		private void CaretPosition_LocationChanging(object sender, EventArgs e)
		{
			// Editing styles are tracked before the caret leaves its old location.
			this.Owner.TrackCurrentEditingStyles();
		}

		private void CarretPosition_LocationChanged(object sender, EventArgs e)
		{
			this.DoOnCaretLocationChanged();
		}

		private void DoOnCaretLocationChanged()
		{
			SectionLayoutBox sectionLayoutBoxToDisplay = this.GetSectionLayoutBoxToDisplay();
			// A caret in another section is hidden here.
			if (sectionLayoutBoxToDisplay != this.owner.Document.CaretPosition.GetCurrentSectionBox())
			{
				this.caretUI.Hide();
				return;
			}

			// Before the first layout the canvas has no height, so positioning waits; the Loaded
			// handler retries.
			if (this.PageCanvas.ActualHeight == 0)
			{
				return;
			}

			// The editing style is updated first because UpdateCaretSize reads the current span
			// style.
			this.Owner.UpdateCurrentEditingStyle();
			this.UpdateCaretPosition(this.CaretPosition);
			this.FocusCaret(false);
			this.UpdateCaretSize();
		}

		private void UpdateEditorLayout()
		{
            // Unlike InvalidateLayout, this also calls UpdateLayout, so layout completes before
            // the caller continues.
            this.InvalidateMeasure();

			this.InvalidateArrange();

			this.UpdateLayout();
		}

		private void InvalidateLayout()
		{
			this.InvalidateMeasure();
			this.InvalidateArrange();
		}

		/// <summary>
		/// Focuses the caret.
		/// </summary>
		public void FocusCaret()
		{
			this.FocusCaret(true);
		}

		internal void FocusCaret(bool forceFocus)
		{
			// If focus is already inside, the caret is always refocused; with forceFocus false and
			// focus elsewhere, focus is left alone, so caret moves do not take focus.
			if (UI.Extensions.IsKeyboardFocusWithin(this))
			{
				forceFocus = true;
			}

			if (forceFocus)
			{
				this.caretUI.Focus();
			}
		}

		/// <summary>
		/// Updates the size of the caret.
		/// </summary>
		public void UpdateCaretSize()
		{
			var currentSpanStyle = this.owner.GetCurrentSpanStyle();

			// Size comes from the final font size, italic state and the owner's caret color; the
			// position is recomputed because it subtracts the caret's baseline offset.
			this.caretUI.SetStyle(currentSpanStyle.CalculateFinalFontSize(), currentSpanStyle.FontStyle == FontStyles.Italic, this.Owner.CaretColor);
			this.UpdateCaretPosition(this.owner.Document.CaretPosition);
		}

		internal void ShowCarret()
		{
			SectionLayoutBox sectionLayoutBoxToDisplay = this.GetSectionLayoutBoxToDisplay();

			if (sectionLayoutBoxToDisplay != this.owner.Document.CaretPosition.GetCurrentSectionBox())
			{
				return;
			}

			this.caretUI.Show();
		}

		internal void HideCarret()
		{
			this.caretUI.Hide();
		}

		private void UpdateCaretPosition(DocumentPosition documentPosition)
		{
			// A copy, so MoveToPrevious below does not move the real caret.
			DocumentPosition caretPosition = new DocumentPosition(documentPosition);
			SectionLayoutBox sectionLayoutBoxToDisplay = this.GetSectionLayoutBoxToDisplay();
			if (sectionLayoutBoxToDisplay == caretPosition.GetCurrentSectionBox())
			{
				// With a non-empty selection the caret's visibility is left as it was.
				if (this.owner.Document.Selection.IsEmpty)
				{
					this.caretUI.Show();
				}
			}
			else
			{
				this.caretUI.Hide();
				return;
			}

            PointF caretPos = caretPosition.Location.Round();
			// At offset 0 of a span, the Y value is taken from the previous inline's box if it is
			// on the same line, else from this inline's box, so the caret sits on the text
			// baseline. Example: top 200, baseline offset 14, caret baseline offset 12 gives Y
			// 202.
			if (caretPosition.GetCurrentPositionInSpan() == 0 && caretPosition.GetCurrentInlineBox() != null)
			{
				var start = caretPosition.GetCurrentInlineBox();
				var originalLineInfo = caretPosition.GetCurrentInlineBox().LineInfo;
				caretPosition.MoveToPrevious();
				var end = caretPosition.GetCurrentInlineBox();
				if (originalLineInfo == end.LineInfo)
				{
					RectangleF rect = end.ControlBoundingRectangle;
					caretPos.Y = rect.Top + end.BaselineOffset - this.caretUI.CaretBaseLineOffset;
				}
				else
				{
					caretPos.Y = start.ControlBoundingRectangle.Top + start.BaselineOffset - this.caretUI.CaretBaseLineOffset;
				}
			}

			this.SetCarretPosition(caretPos);
		}

		private void SetCarretPosition(PointF carretPos)
		{
			// Subtracting the scroll offsets turns document coordinates back into canvas
			// coordinates.
			Canvas.SetLeft(this.caretUI, carretPos.X - this.horizontalScrollOffset);
			Canvas.SetTop(this.caretUI, carretPos.Y - this.verticalScrollOffset);
		}

		/// <summary>
		/// When overridden in a derived class, measures the size in layout required for child elements and determines a size for the <see cref="T:System.Windows.FrameworkElement"/>-derived class.
		/// </summary>
		/// <returns>
		/// The size that this element determines it needs during layout, based on its calculations of child element sizes.
		/// </returns>
		/// <param name="availableSize">The available size that parent elements can give to the child elements.</param><filterpriority>1</filterpriority>
		protected override Size MeasureOverride(Size availableSize)
		{
			// Measuring may replace the layout boxes, so the cache is dropped first.
			this.cachedSectionBoxToDisplay = null;

			if (this.owner == null || this.owner.Document == null)
			{
				return base.MeasureOverride(availableSize);
			}
			// Flow measures at the available width so text wraps; FlowNoWrap and Paged measure at
			// the maximum document size.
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
			
			// The document is arranged at the origin with its own desired size.
			this.Owner.Document.Arrange(new RectangleF(PointF.Empty, this.Owner.Document.DesiredSize));

			Size desiredSize = this.owner.Document.DesiredSize.ToSize();

			// An infinite available size is replaced by the document's desired size.
			if (double.IsPositiveInfinity(availableSize.Height))
			{
				availableSize.Height = desiredSize.Height;
			}

			if (double.IsPositiveInfinity(availableSize.Width))
			{
				availableSize.Width = desiredSize.Width;
			}

			this.currentPageBoundingRectangle.Y = 0;
			this.currentPageBoundingRectangle.Width = (float)availableSize.Width;

			// Linear walk to the section at SectionBoxIndex; when the index is out of range
			// nothing is found, and the page rectangle keeps Y 0 and the available width.
			SectionLayoutBox photoredSectionBox = null;
			int currentSectionIndex = 0;
			foreach (SectionLayoutBox sectionBox in this.owner.Document.DocumentLayoutBox.ChildLayoutBoxes)
			{
				if (currentSectionIndex == this.SectionBoxIndex)
				{
					photoredSectionBox = sectionBox;
					break;
				}

				currentSectionIndex++;
			}

			if (photoredSectionBox != null)
			{
				this.currentPageBoundingRectangle.Height = (float)availableSize.Height;
                // The page rectangle moves to the section's top and takes the section's size,
                // replacing the width set above.
                this.currentPageBoundingRectangle.Y = photoredSectionBox.ControlBoundingRectangle.Top;
				this.currentPageBoundingRectangle.Size = photoredSectionBox.ControlBoundingRectangle.Size;

				// The field is written directly, which skips the invalidation in the setter.
				// Example: section top 1100 and size 800×1000 give viewport (0, 1100, 800, 1000).
				this.viewportRectangle = new RectangleF(PointF.Empty, photoredSectionBox.ControlBoundingRectangle.Size);
				RectangleF viewPort = this.ViewportRectangle;
				viewPort.Offset(this.currentPageBoundingRectangle.Location);
				viewPort = RectangleF.Intersect(viewPort, this.currentPageBoundingRectangle);
                // This tells ArrangeOverride that all layers need arranging.
                this.uiLayersViewPortInvalidated = true;
                this.UpdateUILayersViewPortSize(viewPort);
			}

			SizeF newSize = this.currentPageBoundingRectangle.Size;
			newSize.Width += 10;
			newSize.Height += 10;

			// The canvas takes the page rectangle's size.
			this.pageCanvas.Width = this.currentPageBoundingRectangle.Width;
			this.pageCanvas.Height = this.currentPageBoundingRectangle.Height;

			return base.MeasureOverride(availableSize);
		}

		/// <summary>
		/// When overridden in a derived class, positions child elements and determines a size for a <see cref="T:System.Windows.FrameworkElement"/> derived class.
		/// </summary>
		/// <returns>
		/// The actual size that is used after the element is arranged in layout.
		/// </returns>
		/// <param name="finalSize">The final area within the parent that this object should use to arrange itself and its children.</param><filterpriority>1</filterpriority>
		protected override Size ArrangeOverride(Size finalSize)
		{
			if (this.owner == null || this.owner.Document == null)
			{
				return base.ArrangeOverride(finalSize);
			}

			// Arranging reuses the desired size from the last measure.
			SizeF currentDocumentSize = this.Owner.Document.DesiredSize;

			this.Owner.Document.Arrange(new RectangleF(PointF.Empty, currentDocumentSize));
			RectangleF viewPort = this.ViewportRectangle;
			viewPort.Offset(this.currentPageBoundingRectangle.Location);
			viewPort = RectangleF.Intersect(viewPort, this.currentPageBoundingRectangle);
			// Only layers with ShouldUpdateWhenNotInvalidated get the viewport here;
			// MeasureOverride updates all of them.
			this.UpdateUILayersViewPortSizeOnArrange(viewPort);

			Size result = base.ArrangeOverride(finalSize);
            if (this.uiLayersViewPortInvalidated)
            {
                this.ArrangeUILayers();
            }
            else
            {
                this.ArrangeUILayersWhenNotInvalidated();
            }

            this.uiLayersViewPortInvalidated = false;
			
			return result;
		}

		/// <summary>
		/// Walks siblings from First; returns null when there are fewer than index + 1 elements.
		/// Example: index 2 returns First's second next sibling.
		/// </summary>
		private LayoutBox GetElementAtIndex(LayoutElementCollection elementCollection, int index)
		{
			LayoutBox result = elementCollection.First;
			for (int i = 0; i < index; i++)
			{
				result = DocumentStructureCollection.GetNextSibling(result);

				if (result == null)
				{
					return null;
				}
			}

			return result;
		}

		private SectionLayoutBox GetSectionLayoutBoxToDisplay()
		{
			if (this.cachedSectionBoxToDisplay != null)
			{
				return this.cachedSectionBoxToDisplay;
			}

			// With no sections the cache stays null and null is returned, which no caret section
			// box normally equals.
			if (this.owner.Document.DocumentLayoutBox.ChildLayoutBoxes.First != null)
			{
				LayoutBox layoutBox = this.GetElementAtIndex(this.owner.Document.DocumentLayoutBox.ChildLayoutBoxes, this.SectionBoxIndex);
				this.cachedSectionBoxToDisplay = layoutBox as SectionLayoutBox;
			}


			return this.cachedSectionBoxToDisplay;
		}

		private void UpdateUILayersViewPortSize(RectangleF viewPort)
		{
			SectionLayoutBox sectionBox = this.GetSectionLayoutBoxToDisplay();
			if (sectionBox != null)
			{
				// Only the vertical offset follows the section top; the horizontal offset is left
				// as it is.
				this.verticalScrollOffset = sectionBox.ControlBoundingRectangle.Top;
			}

			PointF scrollOffset = new PointF((float)this.horizontalScrollOffset, (float)this.verticalScrollOffset);
			UILayerUpdateContext context = new UILayerUpdateContext(scrollOffset, viewPort, this, sectionBox);
			foreach (IUILayer layer in this.UILayers)
			{
				layer.UpdateViewPort(context);
			}

			if (sectionBox != null)
			{
                // Clipping layers are cut to a rectangle at the origin with the section's size.
                Rect viewRect = new Rect(new Point(), sectionBox.ControlBoundingRectangle.Size.ToSize());
				foreach (IUILayer layer in this.UILayers.Where(l => l.ShouldClip))
				{
					layer.GetLayerUIElement().Clip = new RectangleGeometry()
					{
						Rect = viewRect,
					};
				}
			}
		}

		private void UpdateUILayersViewPortSizeOnArrange(RectangleF viewPort)
		{
			SectionLayoutBox sectionBox = this.GetSectionLayoutBoxToDisplay();
			if (sectionBox != null)
			{
				this.verticalScrollOffset = sectionBox.ControlBoundingRectangle.Top;
			}

			PointF scrollOffset = new PointF((float)this.horizontalScrollOffset, (float)this.verticalScrollOffset);
			UILayerUpdateContext context = new UILayerUpdateContext(scrollOffset, viewPort, this, sectionBox);
			foreach (IUILayer layer in this.UILayers.Where(l => l.ShouldUpdateWhenNotInvalidated))
			{
				layer.UpdateViewPort(context);
			}
		}

		private void ArrangeUILayers()
		{
			foreach (IUILayer layer in this.UILayers)
			{
				layer.ArrangeChildren();
			}
		}

		private void ArrangeUILayersWhenNotInvalidated()
		{
			foreach (IUILayer layer in this.UILayers.Where(l => l.ShouldUpdateWhenNotInvalidated))
			{
				layer.ArrangeChildren();
			}
		}

		/// <summary>
		/// Sets the mouse selection handler.
		/// </summary>
		/// <param name="mouseSelectionHandler">The mouse selection handler.</param>
		public void SetMouseSelectionHandler(MouseSelectionHandler mouseSelectionHandler)
		{
			// The old handler's drag event is unsubscribed, so only one handler moves selections.
			if (this.mouseSelectionHandler != null)
			{
				this.mouseSelectionHandler.SelectionDragged -= this.mouseSelectionHandler_SelectionDragged;
			}

			this.mouseSelectionHandler = mouseSelectionHandler;
			// The new handler is dereferenced here, so it must not be null.
			this.mouseSelectionHandler.SelectionDragged += this.mouseSelectionHandler_SelectionDragged;
		}

		private void mouseSelectionHandler_SelectionDragged(object sender, SelectionDragEventArgs e)
		{
			// Holding Control on drop moves the selection without its style.
			var moveWithStyle = !((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control);
			this.Owner.DocumentEditor.MoveSelection(e.DropPosition, moveWithStyle);
			// The document is measured at the maximum size after the move, whatever its layout
			// mode.
			this.Owner.Document.Measure(RadDocument.MAX_DOCUMENT_SIZE);
		}

		/// <summary>
		/// Sets the keyboard selection handler.
		/// </summary>
		/// <param name="mouseKeyboardHandler">The mouse keyboard handler.</param>
		public void SetKeyboardSelectionHandler(KeyboardSelectionHandler mouseKeyboardHandler)
		{
			this.keyboardSelectionHandler = mouseKeyboardHandler;
		}

		/// <summary>
		/// Determines whether a <see cref="IUILayer">layer </see>is supported or not.
		/// </summary>
		/// <param name="layer">
		/// The <see cref="IUILayer">layer </see>to check.
		/// </param>
		/// <returns>
		/// True, if the layer is supported, otherwise false.
		/// </returns>
		public bool IsLayerSupported(IUILayer layer)
		{
			// Exact, case-sensitive name lookup.
			return !UnsupportedLayers.Contains(layer.Name);
		}

		private void ClearLayers()
		{
			// Only children are removed; the layers themselves stay in the stack.
			foreach (var layer in this.UILayers)
			{
				layer.ClearChildren();
			}
		}
		#endregion
	}
}
