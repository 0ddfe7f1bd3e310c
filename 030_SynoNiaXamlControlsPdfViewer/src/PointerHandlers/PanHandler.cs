/*
 * Scrolls the document by dragging while the viewer is in Pan mode. A press starts a drag and
 * records the pointer, and each move scrolls by the distance moved since the previous move.
 * Release, lost capture or Release end the drag and ask the presenter to update its layout once.
 * Outside Pan mode every callback does nothing and leaves the arguments unhandled.
 */
using Windows.Foundation;
using SynoNia.Xaml.Controls.PdfViewer.Utilities;
using Microsoft.UI.Input;

namespace SynoNia.Xaml.Controls.PdfViewer.PointerHandlers
{
    internal class PanHandler : PointerHandlerBase
    {
        private Point lastMousePosition;
        /// <summary>
        /// Set by button-down in Pan mode; moves scroll only while it is true.
        /// </summary>
        private bool isDragging;


        public PanHandler(PointerHandlersController controller, IFixedDocumentPresenter presenter)
            : base(controller, presenter)
        {
        }

        public override string Name
        {
            get
            {
                return DefaultMouseHandlers.PanHandler;
            }
        }

        private bool IsInPanMode
        {
            get
            {
                return this.Presenter.Owner.Mode == FixedDocumentViewerMode.Pan;
            }
        }

        public override bool ShouldHandle(Point position, SourceType source)
        {
            return this.IsInPanMode;
        }

        public override void RegisterLeftButtonDown(PointerLeftButtonDownArgs args)
        {
            if (this.IsInPanMode)
            {
                this.isDragging = true;
                this.lastMousePosition = args.Position;

                args.IsHandled = true;
            }
        }

        public override void RegisterLeftButtonUp(PointerLeftButtonUpArgs args)
        {
            if (this.IsInPanMode)
            {
                this.StopDragging();
                args.IsHandled = true;
            }
        }

        public override void RegisterMove(PointerMoveArgs args)
        {
            if (this.IsInPanMode && this.isDragging)
            {
                this.Drag(args.Position);
                args.IsHandled = true;
            }
        }

        public override void RegisterLostCapture(PointerLostCaptureArgs args)
        {
            base.RegisterLostCapture(args);
            this.StopDragging();
        }

        public override void Release()
        {
            base.Release();
            this.StopDragging();
        }

        /// <summary>
        /// The scroll offset changes opposite to the pointer's movement, so the content follows the
        /// pointer. Example: last Y 200, new Y 150 and offset 300 give a vertical offset of 350.
        /// Each axis moves only if it can scroll. The stored position advances on every call, so
        /// each move applies only its own delta.
        /// </summary>
        private void Drag(Point position)
        {
            Point scrollOffset = this.Presenter.Owner.GetScrollOffset();

            if (this.Presenter.Owner.CanVerticallyScroll)
            {
                double deltaY = this.lastMousePosition.Y - position.Y;
                this.Presenter.Owner.ScrollToVerticalOffset(scrollOffset.Y + deltaY);
            }

            if (this.Presenter.Owner.CanHorizontallyScroll)
            {
                double deltaX = this.lastMousePosition.X - position.X;
                this.Presenter.Owner.ScrollToHorizontalOffset(scrollOffset.X + deltaX);
            }

            this.lastMousePosition = position;
        }

        private void StopDragging()
        {
            // The guard makes the layout update run once per drag, even though release, lost
            // capture and Release may all call this.
            if (this.isDragging)
            {
                this.isDragging = false;
                this.Presenter.UpdatePresenterLayout();
            }
        }
    }
}
