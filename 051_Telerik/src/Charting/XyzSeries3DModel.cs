/*
 * Shared base for series whose points carry X, Y and Z values. It keeps one invalidation flag per
 * axis, and on Update asks the derived TryCreatePlotInfo for each point's extent on every axis
 * that needs rebuilding. Changes to a point's XValue, YValue or ZValue invalidate the matching
 * axis, through the names registered in RegisterRelevantDataPointPropertyNames.
 */
namespace Telerik.Charting
{
    using System.Collections.Generic;

    abstract class XyzSeries3DModel : CartesianSeries3DModel
    {
        /// <summary>
        /// Set when every point's plot info on that axis must be rebuilt, not only missing ones.
        /// Cleared at the end of UpdatePlotInfos.
        /// </summary>
        internal bool areAllPlotInfosInvalidX;
        internal bool areAllPlotInfosInvalidY;
        internal bool areAllPlotInfosInvalidZ;

        internal abstract AxisPlotInfo3D TryCreatePlotInfo(ChartAxis3DModel axis, object value, double plotAreaLength, Axis3DType axisType);

        internal XyzSeries3DModel(IModelOwner3D owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Runs after the base update, so derived classes that prepare caches before calling
        /// base.Update have them ready here.
        /// </summary>
        internal override void Update(ChartUpdateContext3D context)
        {
            base.Update(context);
            this.UpdatePlotInfos(context);
        }

        /// <summary>
        /// A hidden series keeps its flags, so invalidations pile up and are applied on the first
        /// Update after it becomes visible. Otherwise each point gets a new plot info on an axis
        /// when it has none yet or that axis is flagged.
        /// </summary>
        internal void UpdatePlotInfos(ChartUpdateContext3D context)
        {
            if (!this.IsVisible || this.areAllPlotInfosValid)
            {
                return;
            }

            var xAxis = this.chart.XAxis;
            var yAxis = this.chart.YAxis;
            var zAxis = this.chart.ZAxis;
            var plotAreaSize = context.PlotAreaSize;

            foreach (XyzDataPoint3D dataPoint in ((ISeriesModel)this).DataPoints)
            {
                if (dataPoint.XAxisPlotInfo == null || this.areAllPlotInfosInvalidX)
                {
                    // Null results, from a missing axis or a value the axis cannot place, leave
                    // the point eligible on later passes.
                    dataPoint.XAxisPlotInfo = this.TryCreatePlotInfo(xAxis, dataPoint.XValue, plotAreaSize.X, Axis3DType.X);
                }

                if (dataPoint.YAxisPlotInfo == null || this.areAllPlotInfosInvalidY)
                {
                    dataPoint.YAxisPlotInfo = this.TryCreatePlotInfo(yAxis, dataPoint.YValue, plotAreaSize.Y, Axis3DType.Y);
                }

                if (dataPoint.ZAxisPlotInfo == null || this.areAllPlotInfosInvalidZ)
                {
                    dataPoint.ZAxisPlotInfo = this.TryCreatePlotInfo(zAxis, dataPoint.ZValue, plotAreaSize.Z, Axis3DType.Z);
                }
            }

            // Rebuilt extents move points, so the arrange is invalidated once all flags are reset.
            this.areAllPlotInfosValid = true;
            this.areAllPlotInfosInvalidX = false;
            this.areAllPlotInfosInvalidY = false;
            this.areAllPlotInfosInvalidZ = false;
            this.isArrangeValid = false;
        }

        internal override IDataPointCollection CreateDataPoint3DCollection()
        {
            return new DataPoint3DCollection<XyzDataPoint3D>();
        }

        /// <summary>
        /// Any axis type other than X or Y sets the Z flag.
        /// </summary>
        internal override void MarkAllPlotInfosAsInvalid(Axis3DType axisType)
        {
            base.MarkAllPlotInfosAsInvalid(axisType);

            switch (axisType)
            {
                case Axis3DType.X:
                    this.areAllPlotInfosInvalidX = true;
                    break;
                case Axis3DType.Y:
                    this.areAllPlotInfosInvalidY = true;
                    break;
                default:
                    this.areAllPlotInfosInvalidZ = true;
                    break;
            }
        }

        internal override IEnumerable<KeyValuePair<string, Axis3DType>> RegisterRelevantDataPointPropertyNames()
        {
            yield return new KeyValuePair<string, Axis3DType>("XValue", Axis3DType.X);
            yield return new KeyValuePair<string, Axis3DType>("YValue", Axis3DType.Y);
            yield return new KeyValuePair<string, Axis3DType>("ZValue", Axis3DType.Z);
        }

        /// <summary>
        /// Places the value at its scaled position with length pointSize, starting at the value
        /// rather than centred on it. It returns null for a missing axis or a value the axis cannot
        /// place.
        /// </summary>
        private static AxisPlotInfo3D TryCreatePlotInfo(ChartAxis3DModel axis, object value, double plotAreaSize, double pointSize)
        {
            if (axis == null)
            {
                return null;
            }

            double? position = axis.TryComputeRelativePosition(value);
            if (!position.HasValue)
            {
                return null;
            }

            double plotInfo = position.Value * plotAreaSize;
            AxisPlotInfo3D axisInfo = new AxisPlotInfo3D(plotInfo, pointSize);
            return axisInfo;
        }
    }
}
