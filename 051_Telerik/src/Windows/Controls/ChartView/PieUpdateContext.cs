/*
 * Mutable parameters passed to each pie segment update. DoughnutUpdateContext adds an inner
 * radius, and DoughnutSegment advances StartAngle after drawing each slice.
 */
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Controls.ChartView {
    class PieUpdateContext {
        public Size ArcSize;
        public Point Center;
        public double Radius;
        public double Diameter;
        public double StartAngle;
        public DataPointBinding LegendTitleBinding;
        public SweepDirection SweepDirection;
        public System.Windows.Media.Geometry MarkerGeometry;
    }

    class DoughnutUpdateContext : PieUpdateContext {
        public double InnerRadius;
    }
}
