/*
 * Draws one doughnut slice. When the update context is a DoughnutUpdateContext, it packs the
 * slice's center, outer and inner radius, start angle, sweep and direction into segment data, and
 * DoughnutSegmentRenderer turns that data into the Path geometry. Any other context falls back to
 * the pie segment drawing. Slices share one context whose StartAngle each update advances, so
 * slices must be updated in drawing order.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView {
    class DoughnutSegment : PieSegment {
        private Path path;

        internal DoughnutSegment() {

        }

        public override Path Path {
            get {
                // The Path is created on first access and reused for every later update.
                if (path == null) {
                    path = new Path();
                }
                return path;
            }
        }

        protected override void UpdateCore(PieDataPoint dataPoint, PieUpdateContext context) {
            var doughnutContext = context as DoughnutUpdateContext;
            if (doughnutContext != null) {
                // The center is computed from the start angle before that angle is advanced, so it
                // belongs to this slice.
                Point center = PieSegment.GetCenterPointWithOffset(dataPoint, context.Center, doughnutContext.Radius, doughnutContext.StartAngle);
                var data = GetSegmentData(dataPoint, center, doughnutContext);

                // The segment data has already captured the old start angle. For example, start 0
                // and sweep 90 leave 90 as the next slice's start.
                context.StartAngle += dataPoint.SweepAngle;

                this.Path.Data = DoughnutSegmentRenderer.Render(dataPoint, data);
            } else {
                base.UpdateCore(dataPoint, context);
            }
        }
        
        private static DoughnutSegmentData GetSegmentData(PieDataPoint dataPoint, Point center, DoughnutUpdateContext context) {
            // Radius1 is the outer radius and Radius2 is the inner radius that makes the hole.
            DoughnutSegmentData data = new DoughnutSegmentData() {
                Center = new RadPoint(center.X, center.Y),
                Radius1 = context.Radius,
                Radius2 = context.InnerRadius,
                StartAngle = context.StartAngle,
                SweepAngle = dataPoint.SweepAngle,
                SweepDirection = context.SweepDirection
            };

            return data;
        }       
    }
}
