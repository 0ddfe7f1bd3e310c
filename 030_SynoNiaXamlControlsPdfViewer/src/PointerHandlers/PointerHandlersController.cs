using Windows.ApplicationModel.Resources;
using Windows.Foundation;

using Windows.UI.Text;
using Microsoft.UI.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Shapes;
using Telerik.Windows.Documents.Utilities;

namespace SynoNia.Xaml.Controls.PdfViewer.PointerHandlers
{
    /// <summary>
    /// Controls all pointer handlers. Acts like a chain of responsibility, passing the current event
    /// to each handlers until one accept it.
    /// </summary>
    public class PointerHandlersController : PointerHandlersControllerBase
    {
        private readonly IFixedDocumentPresenter presenter;

        /// <summary>Initializes a new instance of the <see cref="PointerHandlersController"/> class and builds the default pointer handlers.</summary>
        public PointerHandlersController(IFixedDocumentPresenter presenter)
        {
            Guard.ThrowExceptionIfNull(presenter, "presenter");
            this.presenter = presenter;
            this.BuildHandlers(this.presenter);
        }

        internal override InputSystemCursorShape DefaultCursor
        {
            get
            {
                return this.presenter.Owner.Cursors[CursorMode.Default];
            }
        }

        internal override void RegisterLeftButtonDown(PointerLeftButtonDownArgs args)
        {
            base.RegisterLeftButtonDown(args);
        }

        internal override void RegisterLeftButtonUp(PointerLeftButtonUpArgs args)
        {
            base.RegisterLeftButtonUp(args);
        }

        /// <summary>
        /// Order sets priority: annotations are asked before selection, and selection before pan.
        /// </summary>
        private void BuildHandlers(IFixedDocumentPresenter presenter)
        {
            this.Handlers.AddLast(new AnnotationsHandler(this, presenter));
            this.Handlers.AddLast(new SelectionHandler(this, presenter));
            this.Handlers.AddLast(new PanHandler(this, presenter));
        }
    }
}
