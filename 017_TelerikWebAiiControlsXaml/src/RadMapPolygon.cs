/*
 * Wraps a found Polygon so map tests can read its fill and stroke colours, their Helper-formatted
 * values, stroke thickness, visibility and vertex list. The colour getters return null unless the
 * brush is a SolidColorBrush, and the formatted values pass that null on to Helper.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RadMapPolygon
    {
        public RadMapPolygon(Polygon polygon)
        {
            this.Polygon = polygon;
        }

        public Polygon Polygon { get; private set; }

        public Color Color
        {
            get
            {
                // A gradient or missing fill yields null rather than an exception.
                if (this.Polygon.Fill is SolidColorBrush)
                {
                    var solidColorBrush = this.Polygon.Fill as SolidColorBrush;
                    return solidColorBrush.Color;
                }
                return null;
            }
        }

        public string PolygonColorValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.Color);
            }
        }

        public Color Stroke
        {
            get
            {
                if (this.Polygon.Stroke is SolidColorBrush)
                {
                    var solidColorBrush = this.Polygon.Stroke as SolidColorBrush;
                    return solidColorBrush.Color;
                }
                return null;
            }
        }

        public double StrokeThickness
        {
            get
            {
                return this.Polygon.StrokeThickness;
            }
        }

        public string PolygonStrokeValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.Stroke);
            }
        }

        public Visibility Visibility
        {
            get
            {
                return this.Polygon.Visibility;
            }
        }

        public List<Point> PolygonPointsCollection
        {
            get
            {
                // Returns the Points list as the wrapped Polygon exposes it, with no copy made by
                // this class.
                return this.Polygon.Points;
            }
        }
    }
}
