/*
 * Shared base for the pointer handlers that PointerHandlersController builds. It holds the
 * controller and the document presenter and gives each optional callback a no-op default.
 * Subclasses must supply Name, ShouldHandle, left button down and up, and move; right buttons,
 * capture, Initialize and Release are optional. It also supplies the default cursor and turns a
 * pointer position into a document position by adding the scroll offsets.
 */
using Windows.UI.Text;
using Telerik.Windows.Documents.Core.Data;
using Telerik.Windows.Documents.Fixed.Model;
using Telerik.Windows.Documents.Utilities;
using Microsoft.UI.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Shapes;
using Windows.Foundation;

namespace SynoNia.Xaml.Controls.PdfViewer.PointerHandlers
{
    internal abstract class PointerHandlerBase : IPointerHandler, IStackCollectionElement
    {
        private readonly PointerHandlersController controller;
        private readonly IFixedDocumentPresenter presenter;

        public PointerHandlerBase(PointerHandlersController controller, IFixedDocumentPresenter presenter)
        {
            // Both dependencies are checked against null before they are stored.
            Guard.ThrowExceptionIfNull(controller, "controller");
            Guard.ThrowExceptionIfNull(presenter, "presenter");

            this.presenter = presenter;
            this.controller = controller;
        }

        protected PointerHandlersController Controller
        {
            get
            {
                return this.controller;
            }
        }

        protected internal IFixedDocumentPresenter Presenter
        {
            get
            {
                return this.presenter;
            }
        }

        /// <summary>
        /// Read through the presenter's owner on each access, so it follows the document currently
        /// shown.
        /// </summary>
        protected RadFixedDocument Document
        {
            get
            {
                return this.Presenter.Owner.Document;
            }
        }

        public abstract string Name { get; }

        public virtual void Initialize()
        {
        }

        public virtual void Release()
        {
        }

        /// <summary>
        /// Subclasses override this to show another cursor; AnnotationsHandler returns the link
        /// cursor.
        /// </summary>
        public virtual InputSystemCursorShape GetCursor(Point position, SourceType source)
        {
            return this.Presenter.Owner.Cursors[CursorMode.Default];
        }

        public abstract bool ShouldHandle(Point position, SourceType source);

        public abstract void RegisterLeftButtonDown(PointerLeftButtonDownArgs args);

        public virtual void RegisterRightButtonDown(PointerRightButtonDownArgs args)
        {
        }

        public abstract void RegisterLeftButtonUp(PointerLeftButtonUpArgs args);

        public virtual void RegisterRightButtonUp(PointerRightButtonUpArgs args)
        {
        }

        public abstract void RegisterMove(PointerMoveArgs args);

        public virtual void RegisterLostCapture(PointerLostCaptureArgs args)
        {
            args.IsHandled = true; // avoid the handler to be released
        }

        public virtual void Capture(PointerCaptureArgs args)
        {
        }

        public virtual void ReleaseCapture(PointerReleaseCaptureArgs args)
        {
        }

        /// <summary>
        /// Example: position (10, 20) with horizontal offset 100 and vertical offset 500 gives
        /// (110, 520).
        /// </summary>
        protected Point GetPositionWithScrollOffset(Point position)
        {
            return new Point(position.X + this.Presenter.Owner.HorizontalScrollOffset, position.Y + this.Presenter.Owner.VerticalScrollOffset);
        }
    }
}
