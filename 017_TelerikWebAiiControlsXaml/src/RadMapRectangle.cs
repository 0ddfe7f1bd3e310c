/*
 * Wraps a found Rectangle, such as the ones MapLegend lists, so tests can read its size,
 * visibility, Canvas placement, z-order and solid fill colour. It mirrors RadMapBorder's layout
 * getters but reads Width and Height instead of the laid-out ActualWidth and ActualHeight.
 */
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RadMapRectangle
    {
        public RadMapRectangle(Rectangle rectangle)
        {
            this.Rectangle = rectangle;
        }

        public Rectangle Rectangle { get; private set; }

        public double Width
        {
            get { return this.Rectangle.Width; }
        }

        public Visibility Visibility
        {
            get { return this.Rectangle.Visibility;}
        }

        public double Height
        {
            get { return this.Rectangle.Height; }
        }

        public double CanvasLeft
        {
            get
            {
                // Canvas attached values are fetched by the owner's full type name and property
                // name; Right and Bottom use the same call, and ZIndex reads as an int.
                return this.Rectangle.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left");
            }
        }

        public double CanvasTop
        {
            get
            {
                return this.Rectangle.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top");
            }
        }

        public double CanvasRight
        {
            get
            {
                return this.Rectangle.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Right");
            }
        }

        public double CanvasBottom
        {
            get
            {
                return this.Rectangle.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Bottom");
            }
        }

        public int ZIndex
        {
            get
            {
                return this.Rectangle.GetAttachedProperty<int>("System.Windows.Controls.Canvas", "ZIndex");
            }
        }

        public Color Color 
        {
            get 
            {

                // Null for any fill other than a SolidColorBrush.
                if (this.Rectangle.Fill is SolidColorBrush)
                {
                    var solidColorBrush = this.Rectangle.Fill as SolidColorBrush;
                    return solidColorBrush.Color;
                }
                return null;
            }
        }

        public string RectangleColorValue
        {
            get
            {
                // Formats Color through Helper, so a non-solid fill hands Helper null.
                return Helper.GetColorRGBPatternValue(this.Color);
            }
        }
    }
}
