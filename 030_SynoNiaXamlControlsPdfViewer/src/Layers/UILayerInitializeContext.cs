using SynoNia.Xaml.Controls.Input;
using SynoNia.Xaml.Controls.PdfViewer.Utilities;
using Telerik.Windows.Documents.Fixed.FormatProviders.Pdf.Utilities;
using Telerik.Windows.Documents.Fixed.Model;
using Telerik.Windows.Documents.Fixed.Model.Common;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace SynoNia.Xaml.Controls.PdfViewer.Layers
{
    /// <summary>
    /// A class that provides data for the <see cref="IUILayer.Initialize(UILayerInitializeContext)"/> method.
    /// </summary>
    public class UILayerInitializeContext
    {
        /// <summary>
        /// Captured once at construction and never reassigned, so a context always describes one
        /// page with one owner, presenter and changes manager.
        /// </summary>
        private readonly RadFixedPage page;
        private readonly UIElementsHelper uiHelper;
        /// <summary>
        /// Carried to layers so each can choose deferred or immediate element creation; the context
        /// itself never acts on it.
        /// </summary>
        private readonly bool loadAsync;
        /// <summary>
        /// Lets a layer tell a print pass from on-screen rendering; print layers come from a
        /// separate builder.
        /// </summary>
        private readonly bool isPrinting;
        private readonly IUILayerContainer owner;
        private readonly IFixedDocumentPresenter presenter;
        private readonly DocumentChangesManager changesManager;

        /// <summary>
        /// Internal so only the viewer creates contexts; public layers receive one and cannot build
        /// their own.
        /// </summary>
        internal UILayerInitializeContext( RadFixedPage page, IUILayerContainer owner, UIElementsHelper helper, IFixedDocumentPresenter presenter, DocumentChangesManager changesManager, bool loadAsync, bool isPrinting )
        {
            this.page = page;
            this.owner = owner;
            this.uiHelper = helper;
            this.presenter = presenter;
            this.changesManager = changesManager;
            this.loadAsync = loadAsync;
            this.isPrinting = isPrinting;
        }

        /// <summary>
        /// Gets the fixed document presenter.
        /// </summary>
        /// <value>The presenter.</value>
        public IFixedDocumentPresenter Presenter
        {
            get
            {
                return this.presenter;
            }
        }

        /// <summary>
        /// Gets the page for which the UI layer is initialized.
        /// </summary>
        /// <value>The page.</value>
        public RadFixedPage Page
        {
            get
            {
                return this.page;
            }
        }

        /// <summary>
        /// Gets the document being rendered in the PdfViewer.
        /// </summary>
        /// <value>The document.</value>
        public RadFixedDocument Document
        {
            get
            {
                // Null when the page is not parented by a RadFixedDocument, because "as" yields
                // null instead of throwing; callers must check for that.
                return this.Page.Parent as RadFixedDocument;
            }
        }

        /// <summary>
        /// Gets the container in which the layers are placed.
        /// </summary>
        /// <value>The owner.</value>
        public IUILayerContainer Owner
        {
            get
            {
                return this.owner;
            }
        }

        /// <summary>
        /// Gets a changes manager for the page.
        /// </summary>
        /// <value>The changes manager.</value>
        internal DocumentChangesManager ChangesManager
        {
            get
            {
                return this.changesManager;
            }
        }

        internal UIElementsHelper UIHelper
        {
            get
            {
                return this.uiHelper;
            }
        }

        internal bool LoadAsync
        {
            get
            {
                return this.loadAsync;
            }
        }

        internal bool IsPrinting
        {
            get
            {
                return this.isPrinting;
            }
        }

        /// <summary>
        /// Mark an element as focusable so that it can appear in the Tab navigation order sequence.
        /// </summary>
        /// <param name="element">The peer.</param>
        public void AddFocusableElement(DependencyObject element)
        {
            // Marks the element through RadFocusManager so it joins the Tab order. Calling it
            // twice leaves the element focusable, so duplicates are harmless.
            RadFocusManager.SetFocusable(element, true);
        }

        /// <summary>
        /// Unmark an element as focusable so that it can no longer appear in the Tab navigation order sequence.
        /// </summary>
        /// <param name="element">The peer.</param>
        public void RemoveFocusableElement(DependencyObject element)
        {
            // Clears the focusable flag set by AddFocusableElement; calling it on an element that
            // was never marked just sets the flag to false.
            RadFocusManager.SetFocusable(element, false);
        }
    }
}
