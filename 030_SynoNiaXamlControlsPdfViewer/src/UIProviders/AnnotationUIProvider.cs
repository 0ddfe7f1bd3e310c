/*
 * Supplies the on-page UI for one PDF annotation: a border shape and an appearance canvas, created
 * lazily when a layer asks for elements. The non-generic base keeps the initialize context and the
 * most recent update context, which GetUIElements and UpdateUI refresh before subclasses use them.
 * The generic subclass ties these elements to one annotation's layout info and creates and
 * releases them through the context's UI helper. On mouse events it switches the appearance
 * between normal and mouse-down by asking the matching annotations layer to redraw. Clear releases
 * the elements and drops both contexts.
 */
namespace SynoNia.Xaml.Controls.PdfViewer.UIProviders
{
    using System;
    using System.Collections.Generic;
    using global::Windows.Foundation;
    using Microsoft.UI.Xaml;
    using SynoNia.Xaml.Controls.PdfViewer.Layers;
    using SynoNia.Xaml.Controls.PdfViewer.Layout;
    using Telerik.Windows.Documents.Fixed.Model;
    using Telerik.Windows.Documents.Fixed.Model.Annotations;
    using Telerik.Windows.Documents.Fixed.Utilities.Rendering.Annotations;
    using Telerik.Windows.Documents.Utilities;

    internal abstract class AnnotationUIProvider : IUIProvider
    {
        public AnnotationUIProvider(UILayerInitializeContext context)
        {
            Guard.ThrowExceptionIfNull(context, "context");

            this.Context = context;
            this.LastUpdateContext = null;
        }

        public abstract IEnumerable<UIElement> UIElements { get; }

        public abstract Rect BoundingRectangle { get; }

        public abstract AnnotationLayoutInfoBase AnnotationLayoutInfo { get; }

        protected UILayerInitializeContext Context { get; private set; }

        protected UILayerUpdateContext LastUpdateContext { get; private set; }

        /// <summary>
        /// Stores the context before building, so later appearance redraws through the layer
        /// receive the same context the elements were built with.
        /// </summary>
        public IEnumerable<UIElement> GetUIElements(UILayerUpdateContext context)
        {
            this.LastUpdateContext = context;
            return this.CreateUIElements(context);
        }

        public virtual void Clear()
        {
            this.ReleaseElements();
            this.Context = null;
            this.LastUpdateContext = null;
        }

        public abstract void DoOnMouseLeftButtonDown();

        public abstract void DoOnMouseLeftButtonUp();

        public abstract void DoOnLostMouseCapture();

        public abstract void ReleaseElements();

        /// <summary>
        /// Only refreshes the stored context; any existing elements stay as they are.
        /// </summary>
        public void UpdateUI(UILayerUpdateContext context)
        {
            this.LastUpdateContext = context;
        }

        protected abstract IEnumerable<UIElement> CreateUIElements(UILayerUpdateContext context);
    }

    /// <summary>
    /// Shares one layout info for bounds and annotation. borderUI and appearanceUI stay null until
    /// CreateUIElements is enumerated, and UIElements yields only those already created.
    /// </summary>
    internal abstract class AnnotationUIProvider<T> : AnnotationUIProvider 
        where T : Annotation
    {
        private readonly AnnotationLayoutInfo<T> annotationLayoutInfo;
        private Microsoft.UI.Xaml.Shapes.Path borderUI;
        private AnnotationAppearancesCanvas appearanceUI;
        private AnnotationsUILayer layer;
        /// <summary>
        /// Remembers the last mouse state so the appearance is redrawn only on a real change.
        /// EnsureAppearanceUI reads it to pick the mode.
        /// </summary>
        private bool shouldShowMouseDownAppearance;

        public AnnotationUIProvider(UILayerInitializeContext context, AnnotationLayoutInfo<T> annotationLayoutInfo)
            : base(context)
        {
            Guard.ThrowExceptionIfNull(annotationLayoutInfo, "annotationLayoutInfo");

            this.annotationLayoutInfo = annotationLayoutInfo;
        }

        public override IEnumerable<UIElement> UIElements
        {
            get
            {
                if (this.borderUI != null)
                {
                    yield return this.borderUI;
                }

                if (this.appearanceUI != null)
                {
                    yield return this.appearanceUI;
                }
            }
        }

        public override Rect BoundingRectangle
        {
            get
            {
                return this.annotationLayoutInfo.BoundingRect;
            }
        }

        protected T Annotation
        {
            get
            {
                return this.annotationLayoutInfo.Annotation;
            }
        }

        public override AnnotationLayoutInfoBase AnnotationLayoutInfo
        {
            get
            {
                return this.annotationLayoutInfo;
            }
        }

        protected Microsoft.UI.Xaml.Shapes.Path BorderUI
        {
            get { return this.borderUI; }
        }

        /// <summary>
        /// Looked up by name among the owner's UI layers on first use, then cached. The cast
        /// expects the found element to be an AnnotationsUILayer.
        /// </summary>
        private AnnotationsUILayer Layer
        {
            get
            {
                if (this.layer == null)
                {
                    string layerName = GetLayerName(this.Annotation);
                    this.layer = (AnnotationsUILayer)this.Context.Owner.UILayers.GetElementByName(layerName);
                }

                return this.layer;
            }
        }

        public override void ReleaseElements()
        {
            if (this.borderUI != null)
            {
                this.Context.UIHelper.ReleaseUIElement(this.borderUI);
                this.borderUI = null;
            }

            // The appearance canvas is cleared but kept, so a later CreateUIElements reuses it.
            // The border, by contrast, is handed back to the UI helper and created again.
            if (this.appearanceUI != null)
            {
                this.appearanceUI.Clear();
            }
        }

        /// <summary>
        /// Lazy iterator: nothing is built until it is enumerated. Enumeration ensures the border
        /// first, then the appearance, and reinitializes the appearance mode on every pass.
        /// </summary>
        protected override IEnumerable<UIElement> CreateUIElements(UILayerUpdateContext context)
        {
            this.EnsureBorderUI();
            yield return this.borderUI;
            this.EnsureAppearanceUI();
            yield return this.appearanceUI;
        }

        public override void DoOnMouseLeftButtonDown()
        {
            this.HandleMouseStateAppearanceChanges(true);
        }

        public override void DoOnLostMouseCapture()
        {
            this.HandleMouseStateAppearanceChanges(false);
        }

        public override void DoOnMouseLeftButtonUp()
        {
            this.HandleMouseStateAppearanceChanges(false);
        }

        protected void UpdateAnnotationAppearanceUI()
        {
            this.Layer.UpdateUI(this.LastUpdateContext, this.Annotation);
        }

        /// <summary>
        /// Redraws another annotation on its own page. It does nothing unless the annotation's
        /// parent is a RadFixedPage and the context presenter is a FixedDocumentPresenterBase.
        /// </summary>
        protected void UpdateAnnotationAppearanceUI(Annotation annotation)
        {
            RadFixedPage page = annotation.Parent as RadFixedPage;
            FixedDocumentPresenterBase presenter = this.Context.Presenter as FixedDocumentPresenterBase;

            if (page == null || presenter == null)
            {
                return;
            }

            FixedPagePresenter pagePresenter;
            // VisiblePresenters is keyed by page number, so pages without a visible presenter are
            // skipped silently.
            if (presenter.VisiblePresenters.TryGetValue(page.PageNumber, out pagePresenter))
            {
                string layerName = GetLayerName(annotation);
                AnnotationsUILayer layer = (AnnotationsUILayer)pagePresenter.UILayers.GetElementByName(layerName);
                layer.UpdateUI(this.LastUpdateContext, annotation);
            }
        }

        /// <summary>
        /// Highlight annotations sit on their own layer; every other type shares the general
        /// annotations layer.
        /// </summary>
        private static string GetLayerName(Annotation annotation)
        {
            if (annotation.Type == AnnotationType.Highlight)
            {
                return "HighlightUILayer";
            }

            return "AnnotationsUILayer";
        }

        /// <summary>
        /// Example: after MouseDown, the first MouseUp flips true to false and redraws. A second
        /// MouseUp, or a lost capture, finds no change and does nothing.
        /// </summary>
        private void HandleMouseStateAppearanceChanges(bool isMouseDownState)
        {
            if (this.shouldShowMouseDownAppearance != isMouseDownState)
            {
                this.shouldShowMouseDownAppearance = isMouseDownState;
                this.UpdateAnnotationAppearanceUI();
            }
        }

        private void EnsureBorderUI()
        {
            if (this.borderUI == null)
            {
                this.borderUI = this.Context.UIHelper.CreateAnnotationBorder(this.BoundingRectangle);
            }
        }

        private void EnsureAppearanceUI()
        {
            if (this.appearanceUI == null)
            {
                this.appearanceUI = new AnnotationAppearancesCanvas(this.Annotation, this.Context.UIHelper);
            }

            // The mode is read on every enumeration, so a redraw after a mouse-state flip picks up
            // MouseDown or Normal.
            AnnotationAppearanceMode mode = this.shouldShowMouseDownAppearance ? AnnotationAppearanceMode.MouseDown : AnnotationAppearanceMode.Normal;
            this.appearanceUI.Initialize(mode);
        }
    }
}
