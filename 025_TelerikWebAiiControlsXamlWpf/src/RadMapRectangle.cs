using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight.UI;
using Color = ArtOfTest.WebAii.Controls.Xaml.Wpf.Color;
using Rectangle = ArtOfTest.WebAii.Controls.Xaml.Wpf.Rectangle;
using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;
using SolidColorBrush = ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;

namespace Telerik.WebAii.Controls.Xaml.Wpf {
    /// <summary>
    /// Represents the point of RadMapRectangle
    /// </summary>
    public class RadMapRectangle {
        #region Constructors

        public RadMapRectangle(Rectangle rectangle) {
            Rectangle = rectangle;
        }

        #endregion
        #region Custom Properties

        /// <summary>
        /// Gets the Rectangle itself
        /// </summary>
        public Rectangle Rectangle { get; private set; }

        /// <summary>
        /// Gets the width of the rectangle
        /// </summary>
        public double Width {
            // Declared Width, not ActualWidth, so an unset width may be NaN, unlike RadMapBorder
            // which reads the rendered size.
            get { return Rectangle.Width; }
        }

        /// <summary>
        /// Gets the Visibility property of Rectangle
        /// </summary>
        public Visibility Visibility {
            get { return Rectangle.Visibility; }
        }

        /// <summary>
        /// Gets the height of the Rectangle
        /// </summary>
        public double Height {
            get { return Rectangle.Height; }
        }

        /// <summary>
        /// Gets the distance between the left side of the canvas and the left side of the Rectangle
        /// </summary>
        public double CanvasLeft {
            get { return Rectangle.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left"); }
        }

        /// <summary>
        /// Gets the distance between the top side of the canvas and the top side of the Rectangle
        /// </summary>
        public double CanvasTop {
            get { return Rectangle.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top"); }
        }

        /// <summary>
        /// Gets the distance between the right side of the canvas and the right side of the Rectangle
        /// </summary>
        public double CanvasRight {
            // Canvas.Right is only set when the layout positions the rectangle from the right;
            // otherwise the value may be NaN.
            get { return Rectangle.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Right"); }
        }

        /// <summary>
        /// Gets the distance between the bottom side of the canvas and the bottom side of the Rectangle
        /// </summary>
        public double CanvasBottom {
            get { return Rectangle.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Bottom"); }
        }

        /// <summary>
        /// Gets the Z-Index of the Rectangle
        /// </summary>
        public int ZIndex {
            // Attached ZIndex is read as an int; elements that never set it report the property's
            // default.
            get { return Rectangle.GetAttachedProperty<int>("System.Windows.Controls.Panel", "ZIndex"); }
        }

        /// <summary>
        /// Gets ARGB value of rectangle color
        /// </summary>
        public Color Color {
            get {
                // Gradient or absent fills return null; no gradient stops are exposed for
                // rectangles.
                if (Rectangle.Fill is SolidColorBrush) {
                    return ((SolidColorBrush)Rectangle.Fill).Color;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets RGB value of rectangle color
        /// </summary>
        public string RectangleColorValue {
            // Receives null when the fill is not a solid brush.
            get { return Helper.GetColorRGBPatternValue(Color); }
        }
        #endregion
    }
}
