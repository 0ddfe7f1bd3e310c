/*
 * Wraps one Path element of a pie or doughnut series, as PieSeries and DoughnutSeries build one
 * per Path they find, and reads that Path's geometry bounds, stroke thickness, fill and stroke
 * colors and visibility on each property access. The wrapped Path is set once, in the constructor.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class ChartViewPieSlice
    {
        public ChartViewPieSlice(Path slice)
        {
            Slice = slice;
        }

        public Path Slice { get; private set; }

        public double SliceStrokeThickness
        { get { return Slice.StrokeThickness; } }

        /// <summary>
        /// Position and size all come from the bounding rectangle of the slice geometry, so XValue
        /// and YValue are its top-left corner, not data values.
        /// </summary>
        public double XValue
        {
            get { return Slice.Data.Bounds.X; }
        }

        public double YValue
        {
            get { return Slice.Data.Bounds.Y; }
        }

        public double Height
        {
            get { return Slice.Data.Bounds.Height; }
        }
        
        public double Width
        {
            get { return Slice.Data.Bounds.Width; }
        }

        public Color Color
        {
            get
            {
                // Only a SolidColorBrush fill yields a color; any other brush, or no fill, gives
                // null, and SliceColorValue then passes that null on to the helper.
                var backgroundBrush = Slice.Fill as SolidColorBrush;
                return backgroundBrush == null ? null : backgroundBrush.Color;
            }
        }

        public string SliceColorValue
        {
            get { return Helper.GetColorRGBPatternValue(Color); }
        }

        public Color Stroke
        {
            get
            {
                var strokeBrush = Slice.Stroke as SolidColorBrush;
                return strokeBrush == null ? null : strokeBrush.Color;
            }
        }

        public string SliceStrokeValue
        {
            get { return Helper.GetColorRGBPatternValue(Stroke); }
        }

        public Visibility Visibility
        {
            get { return Slice.Visibility; }
        }
    }
}
