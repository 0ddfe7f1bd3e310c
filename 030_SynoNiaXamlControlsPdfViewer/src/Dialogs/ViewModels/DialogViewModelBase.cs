/*
 * Stores the dialog context given at construction and exposes it to derived view models through
 * the protected Context property; T must be a FixedDocumentViewerDialogContext.
 */
using Telerik.Core;
using Telerik.Windows.Documents.Utilities;

namespace SynoNia.Xaml.Controls.PdfViewer.Dialogs.ViewModels
{
    /// <summary>
    /// Defines base class for all dialogs view models.
    /// </summary>
    public class DialogViewModelBase<T> : ViewModelBase where T : FixedDocumentViewerDialogContext
    {
        readonly T context;

        internal DialogViewModelBase(T context)
        {
            this.context = context;
        }

        protected T Context
        {
            get { return this.context; }
        }
    }
}
