/*
 * Models a 3D surface series whose points each occupy a box of size PointSize, centred on their X,
 * Y and Z values. Changing PointSize invalidates plot infos on every axis and schedules an update.
 */
namespace Telerik.Charting
{
    using System.Windows;

    /// <summary>
    /// Contains a collection of <see cref="SurfaceDataPoint3D"/> instances, belonging to a <see cref="CartesianChart3DModel"/>.
    /// Participates in the update cycle.
    /// </summary>
    class SurfaceSeries3DModel : XyzSeries3DModel
    {
        internal const int DefaultPointSize = 0;

        /// <summary>
        /// Extent of each point along each axis, in plot units. The default of 0 gives zero-length
        /// extents.
        /// </summary>
        private RadSize3D pointSize = new RadSize3D(DefaultPointSize, DefaultPointSize, DefaultPointSize);

        internal SurfaceSeries3DModel(IModelOwner3D owner)
            : base(owner)
        {
        }

        internal RadSize3D PointSize
        {
            get
            {
                return this.pointSize;
            }

            set
            {
                if (this.pointSize != value)
                {
                    this.pointSize = value;
                    this.MarkAllPlotInfosAsInvalid();
                    this.ScheduleUpdate();
                }
            }
        }

        /// <summary>
        /// The extent on each axis is that axis's PointSize component, centred on the value.
        /// Example: relative position 0.5 on plot length 100 with size 10 gives begin 45, length
        /// 10.
        /// </summary>
        internal override AxisPlotInfo3D TryCreatePlotInfo(ChartAxis3DModel axis, object value, double plotAreaLength, Axis3DType axisType)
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

            double dataPointSize = CartesianChart3DModel.GetRelevantLength(axisType, this.pointSize);
            double plotInfo = (position.Value * plotAreaLength);
            AxisPlotInfo3D axisInfo = new AxisPlotInfo3D(plotInfo - dataPointSize / 2, dataPointSize);

            return axisInfo;
        }

        /// <summary>
        /// Points are stored as SurfaceDataPoint3D instances.
        /// </summary>
        internal override IDataPointCollection CreateDataPoint3DCollection()
        {
            return new DataPoint3DCollection<SurfaceDataPoint3D>();
        }
    }
}
