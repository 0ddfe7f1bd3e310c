/*
 * Turns a page's annotations into UI providers and routes pointer events from the presenter's
 * annotations handler to them. Each instance keeps either highlight annotations only or everything
 * except highlights, as chosen in the constructor. If the page's annotations are present,
 * Initialize builds the providers at once. Otherwise a background loader loads them, and its
 * completion builds the providers and asks the presenter to update its layout. Providers live in a
 * map keyed by annotation, and their layout infos in a list kept in step with it; visibility and
 * hit-testing walk the list and look providers up in the map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SynoNia.Xaml.Controls.PdfViewer.Layout;
using SynoNia.Xaml.Controls.PdfViewer.PointerHandlers;
using SynoNia.Xaml.Controls.PdfViewer.UIProviders;
using SynoNia.Xaml.Controls.PdfViewer.Utilities;
using Telerik.Windows.Documents.Fixed.Model;
using Telerik.Windows.Documents.Fixed.Model.Annotations;
using Telerik.Windows.Documents.Fixed.Model.Annotations.EventArgs;
using Telerik.Windows.Documents.Fixed.Utilities.Rendering.Annotations;
using Telerik.Windows.Documents.Utilities;
using Windows.Foundation;

namespace SynoNia.Xaml.Controls.PdfViewer.Layers
{
    internal class AnnotationsUILayer : UIProviderLayerBase
    {
        /// <summary>
        /// Keyed by annotation. Every entry is added together with its provider's layout info in
        /// the list below, so a lookup by a listed info's annotation finds a provider.
        /// </summary>
        private readonly Dictionary<Annotation, AnnotationUIProvider> annotationToProviderMap;
        /// <summary>
        /// Kept in insertion order; both visibility enumeration and hit-testing scan it from front
        /// to back.
        /// </summary>
        private readonly List<AnnotationLayoutInfoBase> annotationLayoutInfos;
        private readonly ResourceLoader pageLoader;
        /// <summary>
        /// True keeps only Highlight annotations; false keeps every other type.
        /// </summary>
        private readonly bool drawHighlights;
        private readonly string name;

        /// <summary>
        /// Null when the presenter or its pointer controller was missing at Initialize; the attach
        /// and detach helpers ignore null.
        /// </summary>
        private AnnotationsHandler annotationsHandler;

        public AnnotationsUILayer(bool drawHighlights)
        {
            this.pageLoader = new ResourceLoader();
            // Loader events are wired once here: DoWork loads the page's annotations and
            // WorkCompleted turns its result into providers.
            this.pageLoader.DoWork += this.PageLoader_DoWork;
            this.pageLoader.WorkCompleted += this.PageLoader_WorkCompleted;

            this.annotationToProviderMap = new Dictionary<Annotation, AnnotationUIProvider>();
            this.annotationLayoutInfos = new List<AnnotationLayoutInfoBase>();
            this.drawHighlights = drawHighlights;
            // The two modes get distinct names, so a highlight layer and an annotations layer can
            // coexist.
            this.name = this.drawHighlights ? "HighlightUILayer" : "AnnotationsUILayer";
        }

        public override string Name
        {
            get { return this.name; }
        }

        public override void Initialize(UILayerInitializeContext context)
        {
            Guard.ThrowExceptionIfNull(context, "context");

            base.Initialize(context);

            if (context.Presenter != null && context.Presenter.PointerHandlersController != null)
            {
                // A handler of another type registered under this name would throw
                // InvalidCastException here.
                this.annotationsHandler = (AnnotationsHandler)context.Presenter.PointerHandlersController.GetHandlerByName(DefaultMouseHandlers.AnnotationsHandler);
                this.AttachEvents(this.annotationsHandler);
            }

            // A null collection means the page's annotations are not loaded yet, so loading goes
            // to the loader, which receives the context as its argument.
            if (context.Page.Annotations == null)
            {
                this.pageLoader.Load(context);
            }
            else
            {
                this.InitializeUIProviders(context);
            }
        }

        public override void Clear()
        {
            base.Clear();

            // Events are detached before the handler reference is dropped, while the handler can
            // still be reached.
            this.DetachEvents(this.annotationsHandler);

            // Stopped before the collections are emptied; DoWork checks for cancellation, and a
            // run that sets no result builds no providers.
            this.pageLoader.StopLoading();

            if (this.annotationToProviderMap != null)
            {
                foreach (Annotation annotation in this.annotationToProviderMap.Keys)
                {
                    // Each provider is cleared before the map, the layer's only reference to it,
                    // is emptied.
                    this.annotationToProviderMap[annotation].Clear();
                }

                this.annotationToProviderMap.Clear();
            }

            if (this.annotationLayoutInfos != null)
            {
                this.annotationLayoutInfos.Clear();
            }

            this.annotationsHandler = null;
        }

        protected override IEnumerable<IUIProvider> EnumerateVisibleProviders(UILayerUpdateContext context)
        {
            Guard.ThrowExceptionIfNull(context, "context");

            // Only providers whose annotation bounding rectangle intersects the viewport are
            // yielded, in list order.
            for (int i = 0; i < this.annotationLayoutInfos.Count; i++)
            {
                AnnotationLayoutInfoBase annotationLayoutInfo = this.annotationLayoutInfos[i];
                if (IsVisibleProvider(annotationLayoutInfo.BoundingRect, context))
                {
                    yield return this.annotationToProviderMap[annotationLayoutInfo.GetAnnotation()];
                }
            }
        }

        internal T GetProvider<T>(Annotation annotation) where T : AnnotationUIProvider
        {
            return (T)this.annotationToProviderMap[annotation];
        }

        internal void UpdateUI(UILayerUpdateContext context, Annotation annotation)
        {
            AnnotationUIProvider provider;
            // Annotations without a provider, such as hidden or filtered ones, are ignored.
            if (this.annotationToProviderMap.TryGetValue(annotation, out provider))
            {
                // Removing and re-adding the provider refreshes it with the new context; if
                // removal reports false, nothing is added.
                if (this.RemoveUIProvider(provider))
                {
                    this.AddUIProvider(context, provider);
                }
            }
        }

        internal bool TryGetVisibleAnnotationAt(Point location, out Annotation annotation)
        {
            annotation = null;
            bool foundResult = false;

            // The first info in list order whose bounding rectangle contains the point wins, so
            // among overlapping annotations the earliest added is returned. With no match, the out
            // value stays null and the result is false.
            for (int i = 0; i < this.annotationLayoutInfos.Count; i++)
            {
                AnnotationLayoutInfoBase layoutInfo = this.annotationLayoutInfos[i];
                if (layoutInfo.BoundingRect.Contains(location))
                {
                    annotation = layoutInfo.GetAnnotation();
                    foundResult = true;
                    break;
                }
            }

            return foundResult;
        }

        private static bool IsVisibleProvider(Rect boundingRectangle, UILayerUpdateContext context)
        {
            // Rectangles that only touch at an edge do not count as visible, and an empty
            // rectangle or viewport never does.
            return boundingRectangle.IntersectsWithRect(context.Viewport);
        }

        private void InitializeUIProviders(UILayerInitializeContext context)
        {
            Guard.ThrowExceptionIfNull(context, "context");

            foreach (Annotation annotation in context.Page.Annotations)
            {
                // When printing, annotations not marked printable are skipped; hidden ones are
                // skipped in every mode.
                bool isPrintingAndAnnotationIsNotPrintable = context.IsPrinting && !annotation.IsPrintable;

                if (annotation.IsHidden || isPrintingAndAnnotationIsNotPrintable)
                {
                    continue;
                }

                // A null provider means the annotation was filtered out or has an unsupported
                // type, so it is left out of both collections.
                AnnotationUIProvider uiProvider = this.CreateUIProvider(context, annotation);

                if (uiProvider != null)
                {
                    this.annotationToProviderMap[annotation] = uiProvider;
                    this.annotationLayoutInfos.Add(uiProvider.AnnotationLayoutInfo);
                }
            }
        }

        private AnnotationUIProvider CreateUIProvider(UILayerInitializeContext context, Annotation annot)
        {
            // Rejects annotations on the wrong side of the highlight split: a highlight layer
            // takes only Highlight, and the other layer takes everything else.
            if ((this.drawHighlights && annot.Type != AnnotationType.Highlight) || (!this.drawHighlights && annot.Type == AnnotationType.Highlight))
            {
                return null;
            }

            // The bounding rectangle is computed once here and carried in the layout info used for
            // visibility and hit-testing.
            Rect boundingRect = AnnotationLayoutHelper.CalculateAnnotationBoundingRectangle(annot).ToRect();

            // Beyond the filter above, only Link annotations get a provider; every other type
            // returns null.
            if (annot.Type == AnnotationType.Link)
            {
                return new LinkUIProvider(context, new AnnotationLayoutInfo<Link>((Link)annot, boundingRect));
            }

            return null;
        }

        private void AttachEvents(AnnotationsHandler handler)
        {
            if (handler != null)
            {
                handler.AnnotationMouseLeftButtonDown += this.Handler_AnnotationMouseLeftButtonDown;
                handler.AnnotationMouseLeftButtonUp += this.Handler_AnnotationMouseLeftButtonUp;
                handler.AnnotationLostMouseCapture += this.Handler_AnnotationLostMouseCapture;
            }
        }

        private void DetachEvents(AnnotationsHandler handler)
        {
            if (handler != null)
            {
                handler.AnnotationMouseLeftButtonDown -= this.Handler_AnnotationMouseLeftButtonDown;
                handler.AnnotationMouseLeftButtonUp -= this.Handler_AnnotationMouseLeftButtonUp;
                handler.AnnotationLostMouseCapture -= this.Handler_AnnotationLostMouseCapture;
            }
        }

        private void Handler_AnnotationMouseLeftButtonUp(object sender, AnnotationEventArgs e)
        {
            AnnotationUIProvider provider;

            // The viewer's click notification runs first; if it sets Handled, the provider's own
            // left-button-up action is skipped.
            if (this.annotationToProviderMap.TryGetValue(e.Annotation, out provider))
            {
                // The viewer is reached through the sending handler's presenter owner; a null
                // anywhere in that chain skips only the notification.
                RadPdfViewer viewer = (sender as AnnotationsHandler)?.Presenter?.Owner as RadPdfViewer;

                if (viewer != null)
                {
                    viewer.OnAnnotationClicked(e);
                }

                if (!e.Handled)
                {
                    provider.DoOnMouseLeftButtonUp();
                }
            }
        }

        private void Handler_AnnotationMouseLeftButtonDown(object sender, AnnotationEventArgs e)
        {
            AnnotationUIProvider provider;

            if (this.annotationToProviderMap.TryGetValue(e.Annotation, out provider))
            {
                provider.DoOnMouseLeftButtonDown();
            }
        }

        private void Handler_AnnotationLostMouseCapture(object sender, AnnotationEventArgs e)
        {
            AnnotationUIProvider provider;

            if (this.annotationToProviderMap.TryGetValue(e.Annotation, out provider))
            {
                provider.DoOnLostMouseCapture();
            }
        }

        private void PageLoader_DoWork(object sender, DoWorkEventArgs e)
        {
            // The argument is the context that Initialize passed to Load.
            UILayerInitializeContext context = (UILayerInitializeContext)e.Argument;

            // Cancellation is checked both before and after loading. Result is set only when
            // loading actually ran and both checks pass, so an already-loaded page or a canceled
            // run leaves Result null.
            if (!context.Page.HasLoadedAnnotations && !e.Canceled)
            {
                context.Page.LoadAnnotations();

                if (!e.Canceled)
                {
                    e.Result = context;
                }
            }
        }

        private void PageLoader_WorkCompleted(object sender, WorkCompletedEventArgs e)
        {
            // A null Result means no providers are built.
            UILayerInitializeContext context = (UILayerInitializeContext)e.Result;

            if (context != null)
            {
                this.InitializeUIProviders(context);
                // The layout is updated so the newly created providers get placed.
                context.Presenter.UpdatePresenterLayout();
            }
        }
    }
}
