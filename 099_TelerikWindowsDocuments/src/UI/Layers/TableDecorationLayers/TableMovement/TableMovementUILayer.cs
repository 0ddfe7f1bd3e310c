using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI.Layers.TableDecorationLayers.TableMovement
{
    /// <summary>
    /// While a table is dragged, outlines the table being moved, so the user sees what the drop will move.
    /// The drag state is the presenter's <see cref="TableAdornerInfo"/>.
    /// </summary>
    public class TableMovementUILayer : DecorationUILayerBase
    {
        public override string Name
        {
            get
            {
                return DefaultUILayers.TableMovementLayer;
            }
        }

        public override bool ShouldUpdateWhenNotInvalidated
        {
            get
            {
                return true;
            }
        }

        public override void UpdateUIViewPortOverride(UILayerUpdateContext context)
        {
            TableAdornerInfo info = GetTableAdornerInfo(context.Presenter);
            if (info == null || !info.IsDragging || info.CurrentTableBox == null)
            {
                return;
            }

            RectangleF bounds = info.CurrentTableBox.ControlBoundingRectangle;
            if (!context.ViewPort.IntersectsWith(bounds))
            {
                return;
            }

            Rectangle outline = new Rectangle();
            outline.Stroke = Brushes.Gray;
            outline.StrokeThickness = 1;
            outline.StrokeDashArray = new DoubleCollection { 2, 2 };
            outline.Width = bounds.Width;
            outline.Height = bounds.Height;
            Canvas.SetLeft(outline, bounds.X - context.ViewOffset.X);
            Canvas.SetTop(outline, bounds.Y - context.ViewOffset.Y);
            this.Container.Children.Add(outline);
        }

        private static TableAdornerInfo GetTableAdornerInfo(IUILayerContainer presenter)
        {
            DocumentWebLayoutPresenter webPresenter = presenter as DocumentWebLayoutPresenter;
            if (webPresenter != null)
            {
                return webPresenter.TableAdornerInfo;
            }

            RadRichTextBox owner = presenter != null ? presenter.Owner as RadRichTextBox : null;
            DocumentPrintLayoutPresenter printPresenter = owner != null ? owner.ActiveEditorPresenter as DocumentPrintLayoutPresenter : null;
            return printPresenter != null ? printPresenter.TableAdornerInfo : null;
        }
    }
}
