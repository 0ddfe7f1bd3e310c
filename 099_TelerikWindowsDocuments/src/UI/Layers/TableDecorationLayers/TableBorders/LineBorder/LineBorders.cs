using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Telerik.Windows.Documents.UI.Layers.TableDecorationLayers.TableBorders.LineBorder
{
    /// <summary>
    /// A border drawn as a stroked line: the dashed and dotted styles (their pattern in <see cref="DashArray"/>, in
    /// units of the stroke's thickness) and single borders thinner than one unit (no pattern: solid). The line runs
    /// along the middle of the piece, stroked in the border's colour at the border's thickness (half a unit at
    /// least).
    /// </summary>
    internal static class LineBorderHelper
    {
        internal const double MinimumStrokeThickness = 0.5;

        internal static Line CreateContent()
        {
            Line line = new Line();
            line.StrokeDashCap = PenLineCap.Flat;
            return line;
        }

        internal static void Update(TableBorderUIElement element, Line line, DoubleCollection dashArray)
        {
            if (element.AssociatedBorderGridItem != null)
            {
                line.Stroke = new SolidColorBrush(element.AssociatedBorderGridItem.Border.Color);
                line.StrokeThickness = Math.Max(MinimumStrokeThickness, element.AssociatedBorderGridItem.Border.Thickness);
                line.StrokeDashArray = dashArray == null ? new DoubleCollection() : dashArray;
                element.Visibility = Visibility.Visible;
            }
            else
            {
                element.Visibility = Visibility.Hidden;
            }
        }
    }

    /// <summary>
    /// A vertical border drawn as a line.
    /// </summary>
    public class LineVerticalBorder : VerticalTableBorderUIElement
    {
        private readonly Line line = LineBorderHelper.CreateContent();
        private DoubleCollection dashArray;

        public LineVerticalBorder()
        {
            this.Content = this.line;
        }

        /// <summary>
        /// The dash pattern; null draws a solid line.
        /// </summary>
        public DoubleCollection DashArray
        {
            get
            {
                return this.dashArray;
            }

            set
            {
                this.dashArray = value;
                this.line.StrokeDashArray = value == null ? new DoubleCollection() : value;
            }
        }

        protected override void UpdateUIOverride()
        {
            LineBorderHelper.Update(this, this.line, this.dashArray);
        }

        public override void UpdateSize(float width, float height)
        {
            float thickness = (float)Math.Max(LineBorderHelper.MinimumStrokeThickness, width);
            this.Margin = new Thickness(-thickness / 2, 0, 0, 0);
            this.line.X1 = this.line.X2 = thickness / 2;
            this.line.Y1 = 0;
            this.line.Y2 = height;
            base.UpdateSize(thickness, height);
        }
    }

    /// <summary>
    /// A horizontal border drawn as a line.
    /// </summary>
    public class LineHorizontalBorder : HorizontalTableBorderUIElement
    {
        private readonly Line line = LineBorderHelper.CreateContent();
        private DoubleCollection dashArray;

        public LineHorizontalBorder()
        {
            this.Content = this.line;
        }

        /// <summary>
        /// The dash pattern; null draws a solid line.
        /// </summary>
        public DoubleCollection DashArray
        {
            get
            {
                return this.dashArray;
            }

            set
            {
                this.dashArray = value;
                this.line.StrokeDashArray = value == null ? new DoubleCollection() : value;
            }
        }

        protected override void UpdateUIOverride()
        {
            LineBorderHelper.Update(this, this.line, this.dashArray);
        }

        public override void UpdateSize(float width, float height)
        {
            float thickness = (float)Math.Max(LineBorderHelper.MinimumStrokeThickness, height);
            this.Margin = new Thickness(0, -thickness / 2, 0, 0);
            this.line.X1 = 0;
            this.line.X2 = width;
            this.line.Y1 = this.line.Y2 = thickness / 2;
            base.UpdateSize(width, thickness);
        }
    }
}
