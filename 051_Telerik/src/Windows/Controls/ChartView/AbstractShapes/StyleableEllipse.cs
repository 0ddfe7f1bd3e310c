/*
 * Ellipse shape that takes all its styling from StyleableShape.
 */
namespace Telerik.Windows.Controls.ChartView.AbstractShapes
{
    internal abstract class StyleableEllipse : StyleableShape, IEllipse
    {
    }
}
