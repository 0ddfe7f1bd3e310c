/*
 * Renders a 3D line series by keeping the base renderer's output and joining consecutive valid
 * data points with cylinders added to the chart's viewport.
 */
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    /// <summary>
    /// Represents a renderer for the Line Series.
    /// </summary>
    internal class LineRenderer3D : BubbleRenderer3D
    {
        internal LineRenderer3D(CartesianSeries3D owner)
            : base(owner)
        {
        }

        internal override void Render(ChartUpdateContext3D context, IDataPointCollection dataPoints, bool isVisible)
        {
            // When this flag is true then the visuals do not need to be recreated.
            if (this.owner.model.isArrangeValid)
            {
                return;
            }

            base.Render(context, dataPoints, isVisible);
            this.AddLines(dataPoints);
        }

        /// <summary>
        /// A point with an invalid location resets the chain, so the line breaks there: for points
        /// A, B, C, D with B invalid, only C to D is drawn.
        /// </summary>
        private void AddLines(IDataPointCollection dataPoints)
        {
            System.Windows.Media.Media3D.Point3D? prevCenter = null;

            foreach (XyzDataPoint3D dataPoint in dataPoints)
            {
                var layoutSlot = dataPoint.LayoutSlot;
                if (RadMath3D.IsValidLocation(layoutSlot.Location))
                {
                    var center = Math3D.ComputeSafeCenter(layoutSlot.Location, layoutSlot.Size);
                    if (prevCenter.HasValue)
                    {
                        this.AddLine(prevCenter.Value, center);
                    }

                    prevCenter = center;
                }
                else
                {
                    prevCenter = null;
                }
            }
        }

        /// <summary>
        /// Each segment gets its own Cylinder3D over a cached unit cylinder built with 20 parts and
        /// the series material, stretched from start to end by MoveTo.
        /// </summary>
        private void AddLine(System.Windows.Media.Media3D.Point3D start, System.Windows.Media.Media3D.Point3D end)
        {
            var parts = 20;

            var geometryModel = this.owner.chart.viewportManager.shapeFactory.GeometryModelCache.GetUnitCylinder(this.Material, parts, true);

            var cylinder = new Cylinder3D(geometryModel, 5d);
            cylinder.MoveTo(start, end);

            this.owner.chart.viewportManager.Add(cylinder);
        }
    }
}
