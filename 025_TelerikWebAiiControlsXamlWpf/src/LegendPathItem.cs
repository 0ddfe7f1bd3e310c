using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class LegendPathItem : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        public LegendPathItem(Path path)
        {
            // All geometry and colours are read on demand from this Path.
            this.Path = path;

        }

        /// <summary>
        /// Gets the Path object of this instance (the path).
        /// </summary>
        public Path Path
        {
            get;
            private set;
        }

        /// <summary>
        ///  Gets the thickness of the Stroke.
        /// </summary>
        public double StrokeThickness 
        {
            get
            {
                return this.Path.StrokeThickness;
            }
        }

        /// <summary>
        ///  Gets the X property of the path.
        /// </summary>
        public double XValue
        {
            get
            {
                // Comes from the geometry's bounding box, not from the element's layout position.
                return this.Path.Data.Bounds.X;
            }
        }

        /// <summary>
        ///  Gets the Y property of the path.
        /// </summary>
        public double YValue
        {
            get
            {
                return this.Path.Data.Bounds.Y;
            }
        }

        /// <summary>
        ///  Gets the height of the path.
        /// </summary>
        public double Height
        {
            get
            {
                // Bounds exclude the stroke, so StrokeThickness is not added to the height.
                return this.Path.Data.Bounds.Height;
            }
        }

        /// <summary>
        /// Gets the width of the path. 
        /// </summary>
        public double Width
        {
            get
            {
                return this.Path.Data.Bounds.Width;
            }
        }

        /// <summary>
        /// Gets the fill color of the path.
        /// </summary>
        public ArtOfTest.WebAii.Controls.Xaml.Wpf.Color FillColor
        {
            get
            {
                // Null when there is no fill or the fill is not a solid colour brush.
                var fillColor = this.Path.Fill as SolidColorBrush;

                if (fillColor != null)
                {
                    return fillColor.Color;
                }

                return null;
            }
        }   

        /// <summary>
        /// Gets the stroke color of the path.
        /// </summary>
        public ArtOfTest.WebAii.Controls.Xaml.Wpf.Color StrokeColor
        {
            get
            {
                // Null when there is no stroke or the stroke is not a solid colour brush.
                var strokeColor = this.Path.Stroke as SolidColorBrush;

                if (strokeColor != null)
                {
                    return strokeColor.Color;
                }
                
                return null;
            }

        }

    }
}
