using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using Rectangle = ArtOfTest.WebAii.Silverlight.UI.Rectangle;
using SolidColorBrush = ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;
using Color = ArtOfTest.WebAii.Silverlight.UI.Color;
using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Wraps one stripline Rectangle of the chart grid. Nothing is copied: every property reads
    /// from the wrapped Rectangle when called.
    /// </summary>
    public class ChartViewStriplines
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ChartViewStriplines(Rectangle stripline)
        {
            this.Stripline = stripline;
        }

        /// <summary>
        /// Gets the Silverlight Visibility property.
        /// </summary>
        public Visibility Visibility
        {
            get { return Stripline.Visibility; }
        }

        /// <summary>
        /// Stores the stripline.
        /// </summary>
        public Rectangle Stripline { get; private set; }

        /// <summary>
        /// Gets the height of the stripline.
        /// </summary>
        public double StriplineHeight
        {
            get { return Stripline.Height; }

        }

        /// <summary>
        /// Gets the width of the stripline.
        /// </summary>
        public double StriplineWidth
        {
            get { return Stripline.Width; }
        }

        /// <summary>
        /// Gets the horizontal coordinate of a point on the stripline.
        /// </summary>
        public double CanvasLeft
        {
            // Canvas.Left is the offset of the rectangle's left edge inside its parent Canvas, and
            // Canvas.Top is the offset of its top edge.
            get { return Stripline.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Left"); }
        }

        /// <summary>
        /// Gets the vertical coordinate of a point on the stripline.
        /// </summary>
        public double CanvasTop
        {
            get { return Stripline.GetAttachedProperty<double>("System.Windows.Controls.Canvas", "Top"); }
        }

        /// <summary>
        /// Gets the color of the stripline.
        /// </summary>
        public Color StriplineColor
        {
            get
            {
                var colorBrush = (Stripline.Fill as SolidColorBrush);

                // Null when the fill is not a solid colour brush, for example a gradient fill or
                // no fill at all.
                return colorBrush != null ? colorBrush.Color : null;
            }
        }

        /// <summary>
        /// Gets a string with descriptive value of the stripline's color
        /// </summary>
        public string StriplineColorValue
        {
            // Built from StriplineColor, so the text and the colour always describe the same fill.
            get { return Helper.GetColorRGBPatternValue(this.StriplineColor); }
        }
    }
}
