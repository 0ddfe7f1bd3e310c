/*
 * Draws one chart point as an ellipse: a WPF Path whose EllipseGeometry fills the layout slot,
 * placed on a Canvas at the slot's top-left corner.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView.AbstractShapes;
using Telerik.Windows.Data;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls.ChartView
{
    internal class XamlEllipse : XamlShape, IEllipse
    {
        internal bool shouldSetDataContext;

        protected override Shape CreateShape()
        {
            return new System.Windows.Shapes.Path();
        }

        protected override void OnLayoutSlotChanged(RadRect oldLayoutSlot, RadRect newLayoutSlot)
        {
            // The geometry is rebuilt only when the slot's size changes; a slot that merely moves
            // keeps its geometry. A 10 by 6 slot gives center (5, 3) with radii 5 and 3, in
            // coordinates local to the Path.
            if (oldLayoutSlot.Width != newLayoutSlot.Width || oldLayoutSlot.Height != newLayoutSlot.Height)
            {
                Point center = new Point(newLayoutSlot.Width / 2, newLayoutSlot.Height / 2);
                EllipseGeometry geometry = new EllipseGeometry();
                geometry.Center = center;
                geometry.RadiusX = newLayoutSlot.Width / 2;
                geometry.RadiusY = newLayoutSlot.Height / 2;

                (this.xamlShape as System.Windows.Shapes.Path).Data = geometry;
            }

            Canvas.SetLeft(this.xamlShape, newLayoutSlot.X);
            Canvas.SetTop(this.xamlShape, newLayoutSlot.Y);

        }

        protected override void OnDataPointChanged(DataPoint newDataPoint)
        {
            this.xamlShape.Tag = newDataPoint;
            // Bindings in a style can reach the point only when shouldSetDataContext is true; Tag
            // holds it either way.
            if (shouldSetDataContext)
            {
                this.xamlShape.DataContext = newDataPoint;
            }
        }
    }
}
