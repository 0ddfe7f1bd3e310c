using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.UI.Layers
{
    /// <summary>
    /// What the range decorations share: the rectangles they mark, gathered into one path and drawn in view
    /// coordinates.
    /// </summary>
    public abstract class RangeDecorationLayerBase : DecorationUILayerBase
    {
        protected static Brush CreateFrozenBrush(Color color)
        {
            SolidColorBrush brush = new SolidColorBrush(color);
            brush.Freeze();
            return brush;
        }

        protected static void AddRectangle(GeometryGroup group, RectangleF rectangle, PointF viewOffset)
        {
            if (rectangle.Width <= 0 && rectangle.Height <= 0)
            {
                return;
            }

            group.Children.Add(new RectangleGeometry(new Rect(rectangle.Left - viewOffset.X, rectangle.Top - viewOffset.Y, rectangle.Width, rectangle.Height)));
        }

        protected void AddPath(GeometryGroup group, Brush fill, Brush stroke, double strokeThickness)
        {
            if (group.Children.Count == 0)
            {
                return;
            }

            Path path = new Path();
            path.Data = group;
            path.Fill = fill;
            path.Stroke = stroke;
            path.StrokeThickness = strokeThickness;
            this.AddDecorationElement(path);
        }
    }

    /// <summary>
    /// Shows where bookmarks start and end, when the document shows bookmarks: a grey bracket at each bookmark's
    /// start ("[") and end ("]"), as high as the line.
    /// </summary>
    public class BookmarksDecoration : RangeDecorationLayerBase
    {
        private const double BracketWidth = 3;
        private static readonly Brush BracketBrush = CreateFrozenBrush(Color.FromRgb(0x80, 0x80, 0x80));

        public override string Name
        {
            get
            {
                return DefaultUILayers.BookmarksDecoration;
            }
        }

        public override void UpdateUIViewPortOverride(UILayerUpdateContext context)
        {
            if (this.Document == null || !this.Document.ShowBookmarks)
            {
                return;
            }

            PathGeometry geometry = new PathGeometry();
            foreach (LayoutBox box in context.GetVisibleLayoutBoxes())
            {
                AnnotationMarkerLayoutBox markerBox = box as AnnotationMarkerLayoutBox;
                if (markerBox == null)
                {
                    continue;
                }

                bool isStart = markerBox.AssociatedAnnotationMarker is BookmarkRangeStart;
                bool isEnd = markerBox.AssociatedAnnotationMarker is BookmarkRangeEnd;
                if (!isStart && !isEnd)
                {
                    continue;
                }

                RectangleF rectangle = markerBox.ControlBoundingRectangle;
                double x = rectangle.Left - context.ViewOffset.X;
                double top = rectangle.Top - context.ViewOffset.Y;
                double bottom = top + rectangle.Height;
                double tip = isStart ? x + BracketWidth : x - BracketWidth;

                PathFigure bracket = new PathFigure { StartPoint = new Point(tip, top), IsClosed = false, IsFilled = false };
                bracket.Segments.Add(new LineSegment(new Point(x, top), true));
                bracket.Segments.Add(new LineSegment(new Point(x, bottom), true));
                bracket.Segments.Add(new LineSegment(new Point(tip, bottom), true));
                geometry.Figures.Add(bracket);
            }

            if (geometry.Figures.Count > 0)
            {
                Path path = new Path();
                path.Data = geometry;
                path.Stroke = BracketBrush;
                path.StrokeThickness = 1;
                this.AddDecorationElement(path);
            }
        }
    }

    /// <summary>
    /// Shows the parts of a protected document that can be edited (its permission ranges) with a light yellow
    /// background, while the protection is enforced.
    /// </summary>
    public class PermissionRangesDecoration : RangeDecorationLayerBase
    {
        private static readonly Brush RangeFill = CreateFrozenBrush(Color.FromArgb(0x60, 0xFF, 0xF1, 0x76));
        private static readonly Brush RangeStroke = CreateFrozenBrush(Color.FromArgb(0x90, 0xE0, 0xC0, 0x20));

        public override string Name
        {
            get
            {
                return "PermissionRangesDecoration";
            }
        }

        public override void UpdateUIViewPortOverride(UILayerUpdateContext context)
        {
            RadDocument document = this.Document;
            if (document == null || document.ProtectionSettings == null
                || !document.ProtectionSettings.EnableDocumentProtection || !document.ProtectionSettings.Enforce)
            {
                return;
            }

            GeometryGroup group = new GeometryGroup();
            foreach (LayoutBox box in context.GetVisibleLayoutBoxes())
            {
                InlineLayoutBox inlineBox = box as InlineLayoutBox;
                if (inlineBox == null || inlineBox is AnnotationMarkerLayoutBox || inlineBox.AssociatedInline == null)
                {
                    continue;
                }

                if (document.IsInAnnotationRange<PermissionRangeStart>(inlineBox.AssociatedInline))
                {
                    AddRectangle(group, inlineBox.ControlBoundingRectangle, context.ViewOffset);
                }
            }

            this.AddPath(group, RangeFill, RangeStroke, 0.5);
        }
    }

    /// <summary>
    /// Marks the table rows inserted (green) or deleted (red) while changes were tracked.
    /// </summary>
    public class TableRevisionRangesDecoration : RangeDecorationLayerBase
    {
        private static readonly Brush InsertedFill = CreateFrozenBrush(Color.FromArgb(0x30, 0x3C, 0xB3, 0x71));
        private static readonly Brush DeletedFill = CreateFrozenBrush(Color.FromArgb(0x30, 0xE0, 0x40, 0x40));

        public override string Name
        {
            get
            {
                return DefaultUILayers.TableRevisionRangesDecoration;
            }
        }

        public override void UpdateUIViewPortOverride(UILayerUpdateContext context)
        {
            GeometryGroup inserted = new GeometryGroup();
            GeometryGroup deleted = new GeometryGroup();
            foreach (LayoutBox box in context.GetVisibleLayoutBoxes())
            {
                TableRowLayoutBox rowBox = box as TableRowLayoutBox;
                if (rowBox == null || rowBox.AssociatedTableRow == null || !rowBox.AssociatedTableRow.HasRevisions)
                {
                    continue;
                }

                AddRectangle(rowBox.AssociatedTableRow.IsDeleted ? deleted : inserted, rowBox.ControlBoundingRectangle, context.ViewOffset);
            }

            this.AddPath(inserted, InsertedFill, null, 0);
            this.AddPath(deleted, DeletedFill, null, 0);
        }
    }
}
