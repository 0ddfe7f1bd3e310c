/*
 * Turns pointer input over PDF annotations into annotation events and drives the editing of
 * variable-content widgets. A press adds the scroll offset to the pointer position, finds the page
 * and the visible annotation under it, and keeps both in fields. It then raises
 * AnnotationMouseLeftButtonDown. The matching release raises AnnotationMouseLeftButtonUp only if
 * the pointer is still over that same annotation, always raises AnnotationLostMouseCapture, and
 * clears the state through Release. When the pressed annotation is a VariableContentWidget, the
 * handler instead stays in editing mode and claims every position, and the next press finishes the
 * edit through the widget's VariableContentWidgetUIProvider.
 */
using System;
using Windows.Foundation;
using SynoNia.Xaml.Controls.PdfViewer.Layers;
using SynoNia.Xaml.Controls.PdfViewer.UIProviders;
using SynoNia.Xaml.Controls.PdfViewer.Utilities;
using Telerik.Windows.Documents.Fixed.Model;
using Telerik.Windows.Documents.Fixed.Model.Annotations;
using Telerik.Windows.Documents.Fixed.Model.Annotations.EventArgs;
using Microsoft.UI.Input;

namespace SynoNia.Xaml.Controls.PdfViewer.PointerHandlers
{
    /// <summary>
    /// Handles Annotation User Interactions.
    /// </summary>
    internal class AnnotationsHandler : PointerHandlerBase
    {
        /// <summary>
        /// Page and annotation under the last press. Both are cleared by Release, and the button-up
        /// path raises nothing unless both are non-null.
        /// </summary>
        private RadFixedPage currentPage;
        private Annotation currentAnnot;
        /// <summary>
        /// Page presenter of the widget being edited. It is null outside editing, or when the
        /// widget's page had no visible presenter. Its Released event is subscribed only while the
        /// presenter is stored here.
        /// </summary>
        private FixedPagePresenter widgetEditingPagePresenter;

        public AnnotationsHandler(PointerHandlersController controller, IFixedDocumentPresenter presenter)
            : base(controller, presenter)
        {
        }

        public override string Name
        {
            get
            {
                return DefaultMouseHandlers.AnnotationsHandler;
            }
        }

        public event EventHandler<AnnotationEventArgs> AnnotationMouseLeftButtonDown;
        public event EventHandler<AnnotationEventArgs> AnnotationMouseLeftButtonUp;
        public event EventHandler<AnnotationEventArgs> AnnotationLostMouseCapture;

        /// <summary>
        /// True from a press on a VariableContentWidget until the next press or a Release. It
        /// switches ShouldHandle, button-down and button-up into their editing behaviour.
        /// </summary>
        private bool IsEditingVariableWidget { get; set; }

        public override InputSystemCursorShape GetCursor(Point position, SourceType source)
        {
            return this.Presenter.Owner.Cursors[CursorMode.Link];
        }

        public override bool ShouldHandle(Point position, SourceType source)
        {
            // While editing, every position is claimed, so a click outside the widget also reaches
            // this handler and ends the edit.
            if (this.IsEditingVariableWidget)
            {
                return true;
            }

            return this.HasVisibleAnnotationOnPosition(position);
        }

        public override void RegisterLeftButtonDown(PointerLeftButtonDownArgs args)
        {
            if (this.IsEditingVariableWidget)
            {
                this.HandleMouseDownWhenEditingVariableWidget(args);
            }
            else
            {
                this.HandleMouseDownWhenNotEditing(args);
            }
        }

        public override void RegisterLeftButtonUp(PointerLeftButtonUpArgs args)
        {
            // In editing mode the release is ignored, so the widget keeps its editing state until
            // the next press.
            if (!this.IsEditingVariableWidget)
            {
                RadFixedPage page = this.currentPage;
                Annotation annot = this.currentAnnot;

                if (page != null && annot != null)
                {
                    Annotation visibleAnnotation;
                    // The release point is hit-tested again. Pressing on an annotation and
                    // releasing elsewhere, or over a different annotation, raises no button-up
                    // event.
                    if (this.TryGetVisibleAnnotationFromDocumentPoint(args.Position, out visibleAnnotation))
                    {
                        if (visibleAnnotation == annot)
                        {
                            this.OnAnnotationMouseLeftButtonUp(page, annot);
                        }
                    }

                    // Raised on every completed press on an annotation, whether or not the pointer
                    // ended on it.
                    this.OnAnnotationLostMouseCapture(page, annot);
                }

                this.Release();
            }

            // Stop event bubbling
            args.IsHandled = true;
        }

        public override void RegisterMove(PointerMoveArgs args)
        {
            // Do nothing.
        }

        public override void Release()
        {
            base.Release();

            this.IsEditingVariableWidget = false;

            // Unsubscribing has to happen before the presenter field is nulled below; otherwise
            // the handler would stay subscribed to the old presenter.
            this.DetachFromWidgetEditingPresenterEvents();

            this.currentPage = null;
            this.currentAnnot = null;
            this.widgetEditingPagePresenter = null;
        }

        /// <summary>
        /// Commits the current edit: the provider for currentAnnot in the page's AnnotationsUILayer
        /// applies its control values, then Release leaves editing mode. If the page had no visible
        /// presenter, only Release runs. This press raises no annotation event.
        /// </summary>
        private void HandleMouseDownWhenEditingVariableWidget(PointerLeftButtonDownArgs args)
        {
            // When the widget is in editing mode, then finish editing.
            if (this.widgetEditingPagePresenter != null)
            {
                AnnotationsUILayer annotationLayer = (AnnotationsUILayer)this.widgetEditingPagePresenter.UILayers.GetElementByName("AnnotationsUILayer");
                VariableContentWidgetUIProvider widgetProvider = annotationLayer.GetProvider<VariableContentWidgetUIProvider>(this.currentAnnot);

                widgetProvider.FinishEditingWidget();
            }

            this.Release();
        }

        private void HandleMouseDownWhenNotEditing(PointerLeftButtonDownArgs args)
        {
            // The out arguments write straight into the fields, so currentPage is overwritten by
            // every press, and currentAnnot is overwritten whenever the page lookup succeeds.
            if (this.Presenter.TryGetLocationFromDocumentPoint(this.GetPositionWithScrollOffset(args.Position), out this.currentPage, out Point location))
            {
                // Get the Annotation this widget represents
                if (this.TryGetVisibleAnnotation(this.currentPage, location, out this.currentAnnot))
                {
                    // Get its PagePresenter
                    this.IsEditingVariableWidget = this.currentAnnot is VariableContentWidget;

                    if (this.IsEditingVariableWidget)
                    {
                        // Detach from the previous presenter before the field is replaced, so no
                        // stale Released subscription survives.
                        this.DetachFromWidgetEditingPresenterEvents();
                        // Leaves the field null when the page has no visible presenter; the attach
                        // step then does nothing.
                        this.TryGetPagePresenter(this.currentPage, out this.widgetEditingPagePresenter);
                        this.AttachToWidgetEditingPresenterEvents();
                    }

                    this.OnAnnotationMouseLeftButtonDown(this.currentPage, this.currentAnnot);
                    // Presses on empty space are left unhandled.
                    args.IsHandled = true;
                }
            }
        }

        /// <summary>
        /// Converts a viewport point to document coordinates by adding the scroll offset, then
        /// finds the page and page-local location under it. It then asks that page's annotation
        /// layer for a visible annotation. It returns false with a null annotation when either step
        /// fails.
        /// </summary>
        private bool TryGetVisibleAnnotationFromDocumentPoint(Point point, out Annotation annotation)
        {
            bool hasVisibleAnnotation = false;
            annotation = null;

            if (this.Presenter.TryGetLocationFromDocumentPoint(this.GetPositionWithScrollOffset(point), out RadFixedPage visiblePage, out Point location))
            {
                hasVisibleAnnotation = this.TryGetVisibleAnnotation(visiblePage, location, out annotation);
            }
            return hasVisibleAnnotation;
        }

        private bool TryGetVisibleAnnotation(RadFixedPage page, Point location, out Annotation annotation)
        {
            bool hasVisibleAnnotation = false;
            annotation = null;

            AnnotationsUILayer annotationsUILayer;
            if (this.TryGetAnnotationsUILayer(page, out annotationsUILayer))
            {
                hasVisibleAnnotation = annotationsUILayer.TryGetVisibleAnnotationAt(location, out annotation);
            }
            return hasVisibleAnnotation;
        }

        private bool TryGetAnnotationsUILayer(RadFixedPage page, out AnnotationsUILayer annotationsUILayer)
        {
            annotationsUILayer = null;

            FixedPagePresenter pagePresenter;
            if (this.TryGetPagePresenter(page, out pagePresenter))
            {
                // The layer is looked up by its name; a null result makes the method return false.
                annotationsUILayer = (AnnotationsUILayer)pagePresenter.UILayers.GetElementByName("AnnotationsUILayer");
            }

            return annotationsUILayer != null;
        }

        private bool TryGetPagePresenter(RadFixedPage page, out FixedPagePresenter fixedPagePresenter)
        {
            bool hasVisiblePresenter = false;
            fixedPagePresenter = null;

            var fixedDocumentViewportPresenter = this.Presenter as FixedDocumentPresenterBase;
            if (fixedDocumentViewportPresenter != null)
            {
                // Only presenters of currently visible pages are held, keyed by page number, so a
                // page scrolled out of view yields false. A presenter that is not a
                // FixedDocumentPresenterBase also yields false.
                hasVisiblePresenter = fixedDocumentViewportPresenter.VisiblePresenters.TryGetValue(page.PageNumber, out fixedPagePresenter);
            }
            return hasVisiblePresenter;
        }

        private bool HasVisibleAnnotationOnPosition(Point position)
        {
            Annotation annotation;
            return this.TryGetVisibleAnnotationFromDocumentPoint(position, out annotation);
        }

        private void AttachToWidgetEditingPresenterEvents()
        {
            if (this.widgetEditingPagePresenter != null)
            {
                this.widgetEditingPagePresenter.Released += OnWidgetEditingPagePresenterReleased;
            }
        }

        private void DetachFromWidgetEditingPresenterEvents()
        {
            if (this.widgetEditingPagePresenter != null)
            {
                this.widgetEditingPagePresenter.Released -= OnWidgetEditingPagePresenterReleased;
            }
        }

        // This method is used to prevent the problem with interrupted Annotation editing caused by the fast scrolling.
        private void OnWidgetEditingPagePresenterReleased(object sender, System.EventArgs e)
        {
            // The cached presenter no longer shows the widget, so all press state is dropped
            // without applying the edit.
            this.Release();
        }

        private void OnAnnotationMouseLeftButtonDown(RadFixedPage page, Annotation annot)
        {
            // Each raiser checks for subscribers and passes the page together with the annotation.
            if (this.AnnotationMouseLeftButtonDown != null)
            {
                this.AnnotationMouseLeftButtonDown(this, new AnnotationEventArgs() { Page = page, Annotation = annot });
            }
        }

        private void OnAnnotationMouseLeftButtonUp(RadFixedPage page, Annotation annot)
        {
            if (this.AnnotationMouseLeftButtonUp != null)
            {
                this.AnnotationMouseLeftButtonUp(this, new AnnotationEventArgs() { Page = page, Annotation = annot });
            }
        }

        private void OnAnnotationLostMouseCapture(RadFixedPage page, Annotation annot)
        {
            if (this.AnnotationLostMouseCapture != null)
            {
                this.AnnotationLostMouseCapture(this, new AnnotationEventArgs() { Page = page, Annotation = annot });
            }
        }
    }
}
