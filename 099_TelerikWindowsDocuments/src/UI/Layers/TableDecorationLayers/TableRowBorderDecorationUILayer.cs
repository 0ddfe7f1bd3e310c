/*
 * Outlines every visible table row layout box with a one-pixel rectangle at its control bounding
 * rectangle, so row placement can be checked by eye. UpdateUIViewPortOverride asks the context for
 * visible row boxes, CreateBoundariesUI picks a stroke color and builds a Path for each one, and
 * CreateRectangleGeometry turns the layout RectangleF into a WPF Rect.
 */
using System.Windows.Media;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI.Layers.TableDecorationLayers
{
    internal class TableRowBorderDecorationUILayer : DecorationUILayerBase
    {
        public override string Name
        {
            get
            {
                return DefaultUILayers.TableRowBorderLayer;
            }
        }

        PathFigure CreateLineFigure(System.Windows.Point a, System.Windows.Point b)
        {
            PolyLineSegment lineSegment = new PolyLineSegment();
            lineSegment.Points.Add(a);
            lineSegment.Points.Add(b);

            return new PathFigure()
            {
                StartPoint = a,
                Segments = { lineSegment }
            };
        }

        public System.Windows.UIElement CreateBoundariesUI(TableRowLayoutBox rowBox)
        {
            RectangleF controlBoundaries = rowBox.ControlBoundingRectangle;

            var path = new System.Windows.Shapes.Path();
            // Slice boxes are drawn in magenta and lifted 2 units up, so their outline stands
            // apart from a whole row's outline at the same position.
            if (rowBox.IsSlice)
            {
                controlBoundaries.Y -= 2;
                path.Stroke = new SolidColorBrush(System.Windows.Media.Colors.Magenta);
            }
            else
            {
                // Whole rows alternate by GridRowIndex parity: indexes 0, 2 and 4 are red, and 1,
                // 3 and 5 are purple, so neighbouring rows can be told apart.
                path.Stroke = new SolidColorBrush(rowBox.AssociatedTableRow.GridRowIndex % 2 == 0 ? System.Windows.Media.Colors.Red : System.Windows.Media.Colors.Purple);
            }

            path.Data = CreateRectangleGeometry(controlBoundaries);
            path.StrokeThickness = 1;
            return path;
        }

        public override void UpdateUIViewPortOverride(UILayerUpdateContext context)
        {
            // One Path is added for each row box the context reports as visible.
            foreach (TableRowLayoutBox rowBox in context.GetVisibleLayoutBoxes<TableRowLayoutBox>())
            {
                System.Windows.UIElement boundariesRect = this.CreateBoundariesUI(rowBox);
                AddDecorationElement(boundariesRect);
            }
        }

        /// <summary>
        /// Copies X, Y, Width and Height one by one into a System.Windows.Rect, because the layout
        /// uses its own RectangleF type.
        /// </summary>
        private static RectangleGeometry CreateRectangleGeometry(RectangleF boundingRectangle)
        {
            RectangleGeometry geometry = new RectangleGeometry();
            geometry.Rect = new System.Windows.Rect(
                boundingRectangle.X,
                boundingRectangle.Y,
                boundingRectangle.Width,
                boundingRectangle.Height);

            return geometry;
        }
    }
}
