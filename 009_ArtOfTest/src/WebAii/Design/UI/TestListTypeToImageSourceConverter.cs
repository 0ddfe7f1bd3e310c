using System.Windows;
using System.Windows.Media;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The icons of the two kinds of test list in the project tree: a regular list (its lines) and a dynamic one (its
    /// lines under a filter's funnel). Drawn once, frozen, so any thread may read them.
    /// </summary>
    public static class TestListTypeToImageSourceConverter
    {
        private static ImageSource _regular;
        private static ImageSource _dynamic;

        public static ImageSource RegularTestListImageSource
        {
            get { return _regular ?? (_regular = DrawList(false)); }
        }

        public static ImageSource DynamicTestListBitmapImage
        {
            get { return _dynamic ?? (_dynamic = DrawList(true)); }
        }

        private static ImageSource DrawList(bool dynamic)
        {
            DrawingGroup group = new DrawingGroup();
            Pen pen = new Pen(Brushes.DimGray, 1.5);
            group.Children.Add(new GeometryDrawing(Brushes.White, new Pen(Brushes.Gray, 1), new RectangleGeometry(new Rect(1, 1, 14, 14))));
            for (int i = 0; i < 3; i++)
            {
                double y = 4.5 + i * 3.5;
                group.Children.Add(new GeometryDrawing(null, pen, new LineGeometry(new Point(4, y), new Point(dynamic ? 8 : 12, y))));
            }
            if (dynamic)
            {
                group.Children.Add(new GeometryDrawing(Brushes.SteelBlue, null, Geometry.Parse("M 9,3 L 15,3 L 12.5,7 L 12.5,11 L 11.5,12 L 11.5,7 Z")));
            }
            DrawingImage image = new DrawingImage(group);
            image.Freeze();
            return image;
        }
    }
}
