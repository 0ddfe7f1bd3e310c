namespace Telerik.Windows.Documents.UI.Layers
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using Telerik.Windows.Documents.Layout;
    using Telerik.Windows.Documents.Model;
    using Telerik.Windows.Documents.Selection;
    using Telerik.Windows.Input.Touch;

    /// <summary>
    /// The selection layer.
    /// </summary>
    public class SelectionUILayer : IUILayer
    {
        /// <summary>
        /// A Z Index of selection markers
        /// </summary>
        private const int SelectionMarkersZIndex = 1000;

        private DocumentSelection documentSelection;
        private Path path;
        private Canvas selectionContainer;
        private IDocumentEditorPresenterContainer documentEditor;
        private IInlineSelectionHandler currentInlineSelectionHandler;
        private Dictionary<Type, IInlineSelectionHandler> registeredInlineSelectionHandlers;

        /// <summary>
        /// Gets or sets a value indicating whether this Layer is hit-test visible. Hit-test visibility determines
        /// whether this Layer will be included by the HitTesting procedures.
        /// </summary>
        public bool IsHitTestVisible { get; set; }

        /// <summary>
        /// Gets the Layer's name.
        /// </summary>
        public string Name
        {
            get
            {
                return DefaultUILayers.SelectionLayer;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the selection UI layer should be updated when it is not marked as invalidated.
        /// </summary>
        public bool ShouldUpdateWhenNotInvalidated
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="IUILayer"/> should be clipped.
        /// </summary>
        /// <value>
        /// <c>true</c> if this <see cref="IUILayer"/> should be clipped; otherwise, <c>false</c>.
        /// </value>
        public bool ShouldClip
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Assigned and updated in the update view port call.
        /// </summary>
        public SectionLayoutBox currentSectionLayoutBox;

        /// <summary>
        /// Touch handles for the selection start and end, or for the caret when the selection is
        /// empty.
        /// </summary>
        private readonly TouchSelector selectionStartMarker;
        private readonly TouchSelector selectionEndMarker;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectionUILayer"/> class.
        /// </summary>
        /// <param name="documentEditor">The document editor.</param>
        public SelectionUILayer(IDocumentEditorPresenterContainer documentEditor)
        {
            this.documentSelection = documentEditor.Document.Selection;
            this.documentEditor = documentEditor;

            // The path draws the selection geometry and is excluded from hit testing, so clicks
            // reach the content underneath.
            this.path = new Path();
            this.path.IsHitTestVisible = false;

            this.selectionContainer = new Canvas();
            this.selectionContainer.Children.Add(this.path);
            AutomationProperties.SetAutomationId(this.selectionContainer, this.Name);
            this.registeredInlineSelectionHandlers = new Dictionary<Type, IInlineSelectionHandler>();

            this.IsHitTestVisible = false;
            // Fill and stroke are bound before the handles are added; the handles draw above the
            // path through their z-index.
            this.InitializeUI();

            this.selectionStartMarker = new TouchSelector();
            this.selectionEndMarker = new TouchSelector();

            // A high z-index keeps the handles above the selection path and any child added later
            // through AddChild.
            Canvas.SetZIndex(this.selectionStartMarker, SelectionMarkersZIndex);
            Canvas.SetZIndex(this.selectionEndMarker, SelectionMarkersZIndex);

            this.selectionContainer.Children.Add(this.selectionStartMarker);
            this.selectionContainer.Children.Add(this.selectionEndMarker);
        }

        /// <summary>
        /// Checks whether the selection markers should show or not.
        /// </summary>
        /// <returns>True if the selection markers should show, false otherwise.</returns>
        private bool ShouldShowSelectionMarkersMethod()
        {
            // Handles are hidden when only an image is selected, even if the editor asks for
            // markers.
            return this.documentEditor.ShouldShowSelectionMarkers
                    && !this.documentEditor.Document.Selection.IsOnlyImageSelected;
        }

        /// <summary>
        /// Updates the selection markers state and position.
        /// </summary>
        private void UpdateSelectionMarkers()
        {
            // Both handles are hidden when markers are disabled, so none stays behind from an
            // earlier selection.
            if (!this.ShouldShowSelectionMarkersMethod())
            {
                this.selectionStartMarker.Hide();
                this.selectionEndMarker.Hide();
                return;
            }

            Point markerPosition;

            if (this.documentEditor.Document.Selection.IsEmpty)
            {
                //// The selection is empty - update the caret selection marker position.

                DocumentPosition caretPosition = this.documentEditor.Document.CaretPosition;
                // With an empty selection only the start handle is used, at the caret, and only
                // when the caret is in the section this layer shows and a position can be
                // computed.
                if (caretPosition.GetCurrentSectionBox() == this.currentSectionLayoutBox
                    && DocumentPresenterBase.SelectionTouchHandler.GetMarkerPositionFromCaretPosition(caretPosition, out markerPosition))
                {
                    this.selectionStartMarker.SetState(TouchSelectorState.Collapsed);
                    this.selectionStartMarker.SetPosition(markerPosition);
                }
                else
                {
                    this.selectionStartMarker.Hide();
                }

                this.selectionEndMarker.Hide();

                return;
            }

            //// The selection is not empty - update the start & end selection markers.

            SelectionRange lastRange = this.documentEditor.Document.Selection.Ranges.Last;

            // Only the last range of a multi-range selection gets handles; each handle is shown
            // only if its end lies in this layer's section.
            if (lastRange.StartPosition.GetCurrentSectionBox() == this.currentSectionLayoutBox
                && DocumentPresenterBase.SelectionTouchHandler.GetMarkerPositionFromDocumentPosition(lastRange.StartPosition, out markerPosition))
            {
                this.selectionStartMarker.SetState(TouchSelectorState.Collapsed);
                this.selectionStartMarker.SetPosition(markerPosition);
            }
            else
            {
                this.selectionStartMarker.Hide();
            }

            SectionLayoutBox sectionBox = null;

            // The end position also returns its section box, and the section check happens after
            // the call because that box is known only then.
            if (DocumentPresenterBase.SelectionTouchHandler.GetMarkerPositionFromSelectionEnd(lastRange.EndPosition, out markerPosition, out sectionBox)
                && sectionBox == this.currentSectionLayoutBox)
            {
                this.selectionEndMarker.SetState(TouchSelectorState.Collapsed);
                this.selectionEndMarker.SetPosition(markerPosition);
            }
            else
            {
                this.selectionEndMarker.Hide();
            }
        }

        /// <summary>
        /// Initializes the UI.
        /// </summary>
        private void InitializeUI()
        {
            // Fill and stroke follow the editor's SelectionFill and SelectionStroke properties, so
            // changing them restyles the selection without rebuilding the path.
            Binding binding = new Binding();
            binding.Source = this.documentEditor;
            binding.Path = new PropertyPath("SelectionFill");
            this.path.SetBinding(Shape.FillProperty, binding);

            Binding binding2 = new Binding();
            binding2.Source = this.documentEditor;
            binding2.Path = new PropertyPath("SelectionStroke");
            this.path.SetBinding(Shape.StrokeProperty, binding2);
        }

        /// <summary>
        /// Registers the selection handler for the specified inline type.
        /// </summary>
        /// <param name="inlineType">Type of the inline.</param>
        /// <param name="selectionHandler">The selection handler.</param>
        public void RegisterInlineSelectionHandler(Type inlineType, IInlineSelectionHandler selectionHandler)
        {
            // Registering a type that is already registered replaces its handler.
            this.registeredInlineSelectionHandlers[inlineType] = selectionHandler;
        }

        /// <summary>
        /// Unregisters the inline selection handler.
        /// </summary>
        /// <param name="inlineType">Type of the inline.</param>
        public void UnregisterInlineSelectionHandler(Type inlineType)
        {
            this.registeredInlineSelectionHandlers.Remove(inlineType);
        }

        /// <summary>
        /// Updates the view port.
        /// </summary>
        /// <param name="context">The context.</param>
        public void UpdateViewPort(UILayerUpdateContext context)
        {
            // The section must be stored before the view port and markers update, because both
            // compare against it.
            this.currentSectionLayoutBox = context.CurrentSectionBox;
            this.UpdateUIViewPort(context.ViewOffset, context.ViewPort);

            this.UpdateSelectionMarkers();
        }

        /// <summary>
        /// Updates the UI in response to view port changes.
        /// </summary>
        /// <param name="viewOffset">The view offset.</param>
        /// <param name="viewPort">The view port.</param>
        public void UpdateUIViewPort(PointF viewOffset, RectangleF viewPort)
        {
            bool customVisualSelectionSupported = false;
            Inline selectedInline = this.documentSelection.GetSelectedSingleInline();
            // A custom visual is used only when exactly one inline is selected and its first
            // layout box lies in this layer's section.
            if (selectedInline != null && this.IsLayoutBoxInSection(selectedInline.FirstLayoutBox))
            {
                IInlineSelectionHandler inlineSelectionHandler = null;
                // The lookup uses the exact runtime type, so a handler registered for a base type
                // does not match a derived inline.
                this.registeredInlineSelectionHandlers.TryGetValue(selectedInline.GetType(), out inlineSelectionHandler);

                if (inlineSelectionHandler != null)
                {
                    // When a different handler takes over, the previous one hides its selection
                    // first, so two custom visuals are never shown together.
                    if (this.currentInlineSelectionHandler != null
                        && this.currentInlineSelectionHandler != inlineSelectionHandler)
                    {
                        this.currentInlineSelectionHandler.HideSelection();
                    }

                    this.currentInlineSelectionHandler = inlineSelectionHandler;
                    this.currentInlineSelectionHandler.ShowInlineSelection(selectedInline, this.documentEditor.IsReadOnly);
                    customVisualSelectionSupported = true;
                }
            }

            Geometry geometry;

            // An empty selection draws no geometry and hides any custom visual.
            if (this.documentSelection.IsEmpty)
            {
                geometry = new PathGeometry();

                if (this.currentInlineSelectionHandler != null)
                {
                    this.currentInlineSelectionHandler.HideSelection();
                }
            }
            else if (customVisualSelectionSupported)
            {
                // When a custom handler draws the selection, the path is left empty so the
                // standard highlight does not draw over it.
                geometry = new PathGeometry();
            }
            else
            {
                if (this.currentInlineSelectionHandler != null)
                {
                    this.currentInlineSelectionHandler.HideSelection();
                }

                // Only the part of the selection inside the view port is turned into geometry.
                geometry = this.documentSelection.GetVisibleSelectionGeometry(viewPort);
            }

            this.path.Data = geometry;

            // The container is shifted by the negative view offset; for example, an offset of (0,
            // 300) moves content drawn at y = 300 to the top of the view.
            TranslateTransform transform = new TranslateTransform();
            transform.X = -viewOffset.X;
            transform.Y = -viewOffset.Y;
            this.selectionContainer.RenderTransform = transform;
        }

        /// <summary>
        /// Determines whether the specified layout box is in the current section.
        /// </summary>
        /// <param name="inlineBox">The inline box.</param>
        /// <returns>
        ///   <c>true</c> if the specified layout box is in the section otherwise, <c>false</c>.
        /// </returns>
        private bool IsLayoutBoxInSection(LayoutBox inlineBox)
        {
            // With no section assigned, every box counts as being in the section.
            if (this.currentSectionLayoutBox == null)
            {
                return true;
            }

            LayoutBox parentBox = inlineBox;
            // Walks up the parents to the nearest section box; if there is none, the result is
            // null and the method returns false.
            while (parentBox != null && !(parentBox is SectionLayoutBox))
            {
                parentBox = parentBox.Parent;
            }

            return this.currentSectionLayoutBox == parentBox;
        }

        /// <summary>
        /// Adds the child.
        /// </summary>
        /// <param name="child">The child.</param>
        internal void AddChild(UIElement child)
        {
            this.selectionContainer.Children.Add(child);
        }

        /// <summary>
        /// Clears the children.
        /// </summary>
        public void ClearChildren()
        {
        }

        /// <summary>
        /// Arranges the children.
        /// </summary>
        public void ArrangeChildren()
        {
        }

        /// <summary>
        /// Return the UI element of the <see cref="IUILayer"/>. For DocumentEditor
        /// layers it returns the container of all UIle for this specific layer.
        /// </summary>
        /// <returns>
        /// The <see cref="UIElement"/>
        /// </returns>
        public UIElement GetLayerUIElement()
        {
            return this.selectionContainer;
        }

        /// <summary>
        /// Called when the presentation of the layer was changed.
        /// </summary>
        public void DoOnPresentationChanged()
        {
        }
    }
}
