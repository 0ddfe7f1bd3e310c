/*
 * Draws the document's text selection for one page as a single Path in a clipped canvas.
 * Initialize binds the path's fill to the owner's SelectionFill property and adds the path to the
 * container. Update rebuilds the geometry from the selection, clips it to the viewport, and shows
 * it at half opacity when the presenter lacks keyboard focus. Clear drops the references and
 * removes the path, after which Update does nothing until the next Initialize.
 */
using System;
using System.Linq;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Shapes;
using SynoNia.Xaml.Controls.PdfViewer.Utilities;
using Telerik.Windows.Documents.Fixed.Model;
using Telerik.Windows.Documents.Fixed.Selection;
using Telerik.Windows.Documents.Utilities;
using Windows.Foundation;
using Size = Windows.Foundation.Size;

namespace SynoNia.Xaml.Controls.PdfViewer.Layers
{
    internal class SelectionUILayer : IUILayer
    {
        private readonly Canvas container;

        private TextSelection selection;
        private Path selectionPath;
        private RadFixedPage page;
        private IFixedDocumentPresenter presenter;

        public SelectionUILayer()
        {
            this.container = UIElementsHelper.CreateLayoutRootCanvas();
        }

        public Canvas UIElement
        {
            get { return this.container; }
        }

        public string Name
        {
            get { return "SelectionLayer"; }
        }

        public void Initialize(UILayerInitializeContext context)
        {
            Guard.ThrowExceptionIfNull(context, "context");

            this.selection = context.Document.Selection;
            this.page = context.Page;
            this.presenter = context.Presenter;

            this.selectionPath = new Path();

            // The fill follows the owner's SelectionFill value through this binding.
            Binding fillBinding = new Binding() { Path = new PropertyPath("SelectionFill"), Source = this.presenter.Owner };
            this.selectionPath.SetBinding(Path.FillProperty, fillBinding);
            this.selectionPath.StrokeThickness = 0;

            this.container.Children.Add(this.selectionPath);
        }

        public void Update(UILayerUpdateContext context)
        {
            Guard.ThrowExceptionIfNull(context, "context");

            // Returns early before Initialize or after Clear, when no path or selection is held.
            if (this.selectionPath == null || this.selection == null)
            {
                return;
            }

            this.container.Clip = new Microsoft.UI.Xaml.Media.RectangleGeometry() { Rect = context.Viewport };

            this.selectionPath.Data = CreateVisibleSelectionGeometry(context.Viewport);

            UIElement presenterElement = this.presenter as UIElement;
            if (presenterElement != null && FocusManagerHelper.IsKeyboardFocused(presenterElement))
            {
                this.selectionPath.Opacity = 1;
            }
            else
            {
                this.selectionPath.Opacity = 0.5d;
            }
        }

        public void Clear()
        {
            this.page = null;
            this.selection = null;
            this.selectionPath = null;
            this.presenter = null;

            this.container.Children.Clear();
        }

        /// <summary>
        /// Example: with the crop box at (10,20), location (15,30) gives (5,10); a location outside
        /// the crop box gives (0,0).
        /// </summary>
        private Point GetPositionInPage(Point location)
        {
            if (this.page.CropBox.Contains(new Telerik.Documents.Primitives.Point(location.X, location.Y)))
            {
                return new Point(location.X - this.page.CropBox.X, location.Y - this.page.CropBox.Y);
            }

            return new Point();
        }

        private Microsoft.UI.Xaml.Media.Geometry CreateVisibleSelectionGeometry(Rect viewRect)
        {
            // An empty viewport or a missing page yields an empty geometry.
            if (viewRect.IsEmpty || this.page == null)
            {
                return new Microsoft.UI.Xaml.Media.PathGeometry();
            }

            // The whole page's selection geometry is returned, and the container clip limits it to
            // the viewport.
            return this.selection.GetSelectionGeometry(this.page).ToPathGeometry();
        }
    }
}
