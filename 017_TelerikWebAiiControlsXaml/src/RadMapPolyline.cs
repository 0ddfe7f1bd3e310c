/*
 * Wraps a found Polyline so map tests can read its stroke colour, the Helper-formatted value of
 * that colour, stroke thickness, visibility and point list; it has no fill getter.
 */
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    public class RadMapPolyline
    {
        public RadMapPolyline(Polyline polyline)
        {
            this.Polyline = polyline;
        }

        public Polyline Polyline { get; private set; }

        public Color Stroke
        {
            get
            {
                // Only a SolidColorBrush stroke has a single colour; any other brush gives null,
                // which PolylineStrokeValue then passes to Helper.
                if (this.Polyline.Stroke is SolidColorBrush)
                {
                    var solidColorBrush = this.Polyline.Stroke as SolidColorBrush;
                    return solidColorBrush.Color;
                }
                return null;
            }
        }

        public string PolylineStrokeValue
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.Stroke);
            }
        }

        public double StrokeThickness
        {
            get
            {
                return this.Polyline.StrokeThickness;
            }
        }

        public Visibility Visibility
        {
            get
            {
                return this.Polyline.Visibility;
            }
        }

        public List<Point> PolylinePointsCollection
        {
            get
            {
                // Points in the order the Polyline stores them, returned as the Polyline exposes
                // them.
                return this.Polyline.Points;
            }
        }

    }
}
